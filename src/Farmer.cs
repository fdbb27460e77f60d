/*
 * A slow melee animated enemy with 10 health and 1.1 damage per hit. It uses the default
 * three-frame sheet and the inherited attack, which sets justAttacked.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class Farmer : AnimatedEnemy
    {
        public override ushort ID { get { return (ushort)TextureID.farmer; } }

        public override float Damage { get { return 1.1f; } }
        public override float StartingHealth { get { return 10f; } }
        public override float SpeedPerMillisecond { get { return 0.08f; } }
        public override ushort AttackInterval { get { return 750; } }
        public override ushort Money { get { return 15; } }
        /// <summary>
        /// The walk frame changes every 380 ms, alternating frames 1 and 2 under the default frame
        /// count.
        /// </summary>
        protected override float FrameTime { get { return 380; } }

        public Farmer(Dimension2D dim, Vector2 pos)
            : base(dim, pos)
        {
        }
    }
}
