/*
 * A ranged animated enemy with a five-frame walk. It fires at 300 ms intervals using a 95 by 16
 * range, texture 20 and a shooting sound. Its bullet speed is 0.41 per ms.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class EnemyGunMan : AnimatedEnemy
    {
        public override ushort ID { get { return (ushort)TextureID.gunman; } }

        public override float Damage { get { return 5f; } }
        public override float StartingHealth { get { return 50f; } }
        public override float SpeedPerMillisecond { get { return 0.13f; } }
        public override ushort AttackInterval { get { return 300; } }
        public override ushort Money { get { return 75; } }
        public override Dimension2D BulletRange { get { return new Dimension2D(95, 16); } }
        public override float? BulletSpeed { get { return 0.41f; } }
        /// <summary>
        /// The texture is given as the number 20 directly, as in Snipar.
        /// </summary>
        public override ushort? BulletTextureID { get { return 20; } }
        public override string AttackSoundEffect { get { return "shoot1"; } }
        protected override float FrameTime { get { return 300; } }
        /// <summary>
        /// Five walk frames make a sheet seven frames wide, so frame width is dim.X / 7; walking
        /// cycles frames 1 to 4, frame 5 follows an attack and frame 6 is the attack itself.
        /// </summary>
        protected override byte FrameCount { get { return 5; } }

        public EnemyGunMan(Dimension2D dim, Vector2 pos)
            :
            base(dim, pos)
        {
        }
    }
}
