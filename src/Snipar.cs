/*
 * A long-range animated enemy with a 200 by 50 bullet range and the fastest listed bullet speed, 1
 * per ms. It deals 30 damage per shot, every 1111 ms, with a long-shot sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class Snipar : AnimatedEnemy
    {
        public override ushort ID { get { return (ushort)TextureID.snipar; } }

        public override float Damage { get { return 30f; } } // HEAD SHOT
        public override float StartingHealth { get { return 100f; } }
        public override float SpeedPerMillisecond { get { return 0.121f; } }
        public override ushort AttackInterval { get { return 1111; } }
        public override ushort Money { get { return 100; } }
        public override Dimension2D BulletRange { get { return new Dimension2D(200, 50); } }
        public override float? BulletSpeed { get { return 1f; } }
        public override ushort? BulletTextureID { get { return 20; } }
        public override string AttackSoundEffect { get { return "longshot"; } }
        protected override float FrameTime { get { return 400; } }
        /// <summary>
        /// Three equals the default, so the sheet is still five frames wide and walking alternates
        /// frames 1 and 2.
        /// </summary>
        protected override byte FrameCount { get { return 3; } }

        public Snipar(Dimension2D dim, Vector2 pos)
            :
            base(dim, pos)
        {
        }
    }
}
