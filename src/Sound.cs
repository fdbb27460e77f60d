using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace OffenseDefense
{
    /// <summary>
    /// Sound effects are loaded once through LoadAll; every Play call before that throws because
    /// the lookup table is empty.
    /// </summary>
    static class Sound
    {
        private static readonly Random ran;
        public static bool Muted = false;

        static Sound()
        {
            ran = new Random();
        }

        /// <summary>
        /// Loads all the sounds.
        /// </summary>
        /// <param name="c">The ContentManager.</param>
        public static void LoadAll(ContentManager c)
        {
            SoundManager.Init(c);
        }

        /// <summary>
        /// Plays the specified sound.
        /// </summary>
        /// <param name="name">The name.</param>
        public static void Play(string name)
        {
            Play(name, 0, 0);
        }

        /// <summary>
        /// Plays the specified sound with a random pan and pitch.
        /// </summary>
        /// <param name="name">The name.</param>
        public static void PlayRandom(string name)
        {
            // Pan and pitch are each picked from -0.30 to 0.30 in steps of 0.01, so repeated
            // sounds vary a little.
            Play(name, (ran.Next(-30, 31) / 100f), ran.Next(-30, 31) / 100f);
        }

        /// <summary>
        /// Selects a random sound from the specified sound.
        /// For playing sounds that play multiple sounds.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string SelectRandom(string name)
        {
            // Returns hit1 to hit3 for "hit"; any other name gives null, and passing null to Play
            // throws.
            switch (name)
            {
                case "hit":
                    return "hit" + ran.Next(1, 4);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Plays the specified sound.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="pan">The pan.</param>
        /// <param name="pitch">The pitch.</param>
        public static void Play(string name, float pan, float pitch)
        {
            // A muted call creates no instance, so nothing plays later even after unmuting.
            if (!Muted)
            {
                // The effect's own Play takes a pooled instance, which is reused once it stops and
                // still lets the same effect overlap itself. An unknown name throws
                // KeyNotFoundException.
                // Volume is fixed at 0.8 whatever the caller passes.
                SoundManager.GetInstance(name).Sound.Play(0.8f, pitch, pan);
            }
        }

        private sealed class SoundManager
        {
            private SoundManager(SoundEffect e)
            {
                effect = e;
            }

            /// <summary>
            /// Keys are the names given to Play; "shoot1" maps to an asset with a different file
            /// name.
            /// </summary>
            public static void Init(ContentManager c)
            {
                inst["kaboom"] = new SoundManager(c.Load<SoundEffect>("sound/kaboom"));
                inst["bow1"] = new SoundManager(c.Load<SoundEffect>("sound/bow1"));
                inst["hit1"] = new SoundManager(c.Load<SoundEffect>("sound/hit1"));
                inst["hit2"] = new SoundManager(c.Load<SoundEffect>("sound/hit2"));
                inst["hit3"] = new SoundManager(c.Load<SoundEffect>("sound/hit3"));
                inst["lasershoot1"] = new SoundManager(c.Load<SoundEffect>("sound/lasershoot1"));
                inst["lasershoot2"] = new SoundManager(c.Load<SoundEffect>("sound/lasershoot2"));
                inst["mooow"] = new SoundManager(c.Load<SoundEffect>("sound/mooow"));
                inst["stab"] = new SoundManager(c.Load<SoundEffect>("sound/stab"));
                inst["shoot1"] = new SoundManager(c.Load<SoundEffect>("sound/machine_gun_shoot"));
                inst["gameover"] = new SoundManager(c.Load<SoundEffect>("sound/gameover"));
                inst["longshot"] = new SoundManager(c.Load<SoundEffect>("sound/longshot"));
            }

            public static SoundManager GetInstance(string name)
            {
                return inst[name];
            }

            static IDictionary<string, SoundManager> inst = new Dictionary<string, SoundManager>();

            private readonly SoundEffect effect;
            public SoundEffect Sound { get { return effect; } }
        }
    }
}
