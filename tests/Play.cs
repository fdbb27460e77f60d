using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace OffenseDefense.Tests
{
    /// <summary>
    /// Runs every test on one thread, which owns the game window and its GL context, and joins
    /// the game's classes as Main does: a match is a SpawnSystem loaded with Main's device and
    /// content, and a frame is one SpawnSystem.Update with the mouse and its buttons.
    /// </summary>
    static class Play
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        public static Main Game;

        static Play()
        {
            new Thread(() => { foreach (var job in work.GetConsumingEnumerable()) job(); }) { IsBackground = true }.Start();
        }

        public static void Run(Action test)
        {
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { test(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally
                    {
                        if (Game != null) Press();
                        done.Set();
                    }
                });
                done.Wait();
            }
            error?.Throw();
        }

        /// <summary>
        /// Games started before stay referenced: disposing or finalizing one shuts down
        /// MonoGame's sound and window state under the next.
        /// </summary>
        static readonly List<Main> started = new List<Main>();

        /// <summary>
        /// A new game, started for one frame: it shows the difficulty menu.
        /// </summary>
        public static Main Start()
        {
            Game = new Main();
            started.Add(Game);
            Game.RunOneFrame();
            return Game;
        }

        public static GraphicsDevice Device
        {
            get { return (Game ?? Start()).GraphicsDevice; }
        }

        /// <summary>
        /// Starts a match as Main does once a difficulty is chosen.
        /// </summary>
        public static SpawnSystem Match(float difficulty = 1f)
        {
            var dev = Device;
            // Matches of earlier tests are still subscribed to Headquarter's static events.
            typeof(Headquarter).GetField("OnHealthChange", Any).SetValue(null, null);
            typeof(Headquarter).GetField("OnMaxHealthChange", Any).SetValue(null, null);
            var s = new SpawnSystem(difficulty);
            s.LoadContent(Game.Content, dev);
            return s;
        }

        /// <summary>
        /// A match whose wave has no group left to spawn, so that a test places its own enemies.
        /// </summary>
        public static SpawnSystem EmptyMatch()
        {
            var s = Match();
            Array.Clear(Get<uint[]>(s, "enemyGroupsToSpawn"));
            return s;
        }

        public static T Get<T>(object o, string name)
        {
            return (T)Find(o, name).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            Find(o, name).SetValue(o, value);
        }

        static FieldInfo Find(object o, string name)
        {
            for (var t = o.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(name, Any);
                if (f != null) return f;
            }
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, Any).Invoke(o, args);
        }

        public static void Step(SpawnSystem s, float ms, int x = 0, int y = 0, bool left = false, bool right = false)
        {
            s.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(ms)), new Dimension2D(x, y), left, right);
        }

        /// <summary>
        /// A left click: a frame with the button down, then one with it released.
        /// </summary>
        public static void Click(SpawnSystem s, int x, int y)
        {
            Step(s, 1, x, y, true);
            Step(s, 1, x, y);
        }

        /// <summary>
        /// Sets the keys that MonoGame's Keyboard.GetState reports as held.
        /// </summary>
        public static void Press(params Keys[] keys)
        {
            var held = (List<Keys>)typeof(Keyboard).GetField("_keys", Any).GetValue(null);
            held.Clear();
            held.AddRange(keys);
        }

        public static List<Enemy> Enemies(SpawnSystem s)
        {
            return Get<List<Enemy>>(s, "enemys");
        }

        public static List<Building> Buildings(SpawnSystem s)
        {
            return Get<List<Building>>(s, "buildings");
        }

        public static Headquarter Hq(SpawnSystem s)
        {
            return (Headquarter)Buildings(s)[0];
        }

        /// <summary>
        /// Adds an enemy sized from its texture, as the spawner makes it.
        /// </summary>
        public static T Spawn<T>(SpawnSystem s, float x, float y) where T : Enemy
        {
            var e = Make<T>(s, x, y);
            Enemies(s).Add(e);
            return e;
        }

        /// <summary>
        /// Adds a building sized from its texture, as a placement makes it.
        /// </summary>
        public static T Build<T>(SpawnSystem s, float x, float y) where T : Building
        {
            var b = Make<T>(s, x, y);
            Buildings(s).Add(b);
            return b;
        }

        static T Make<T>(SpawnSystem s, float x, float y)
        {
            var probe = Activator.CreateInstance(typeof(T), new Dimension2D(), Vector2.Zero);
            var tex = Get<Texture2D[]>(s, "textures")[(ushort)typeof(T).GetProperty("ID").GetValue(probe)];
            return (T)Activator.CreateInstance(typeof(T), tex.ToDimension2D(), new Vector2(x, y));
        }
    }
}
