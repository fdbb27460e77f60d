/*
 * A slow animated enemy that, unlike the melee types, gives non-null bullet settings. These are a
 * 56 by 32 range, an arrow texture, a bullet speed and a bow sound. It also has 12 health, 2.5
 * damage and one attack per 1000 ms, and keeps the default three-frame sheet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class Bowman : AnimatedEnemy
    {
        public override ushort ID { get { return (ushort)TextureID.bowman; } }

        public override float Damage { get { return 2.5f; } }
        public override float StartingHealth { get { return 12f; } }
        public override float SpeedPerMillisecond { get { return 0.1f; } }
        public override ushort AttackInterval { get { return 1000; } }
        public override ushort Money { get { return 25; } }
        public override Dimension2D BulletRange { get { return new Dimension2D(56, 32); } }
        /// <summary>
        /// At 0.18 per ms of delta, an arrow covers 2.88 pixels in a 16 ms update.
        /// </summary>
        public override float? BulletSpeed { get { return 0.18f; } }
        public override ushort? BulletTextureID { get { return (ushort)TextureID.arrow; } }
        public override string AttackSoundEffect { get { return "bow1"; } }
        protected override float FrameTime { get { return 400; } }

        public Bowman(Dimension2D dim, Vector2 pos)
            : base(dim, pos)
        {
        }
    }
}
