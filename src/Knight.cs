/*
 * A slow melee animated enemy with 20 health and 3.5 damage every 900 ms. It uses the default
 * three-frame sheet and inherits the base attack.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class Knight : AnimatedEnemy
    {
        public override ushort ID { get { return (ushort)TextureID.knight; } }

        public override float Damage { get { return 3.5f; } }
        public override float StartingHealth { get { return 20f; } }
        public override float SpeedPerMillisecond { get { return 0.08f; } }
        public override ushort AttackInterval { get { return 900; } }
        public override ushort Money { get { return 35; } }
        /// <summary>
        /// Walking alternates frames 1 and 2, each held for 400 ms.
        /// </summary>
        protected override float FrameTime { get { return 400; } }

        public Knight(Dimension2D dim, Vector2 pos)
            : base(dim, pos)
        {
        }
    }
}
