/*
 * A near-stationary boss on the plain Enemy base. It has 25000 health and 1000 damage, and attacks
 * only every 10000 ms.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class Missingno : Enemy
    {
        public override ushort ID { get { return (ushort)TextureID.missingNo; } }

        public override float Damage { get { return 1000f; } }
        public override float StartingHealth { get { return 25000; } }
        /// <summary>
        /// At 0.011 per ms it covers 11 pixels per second of delta.
        /// </summary>
        public override float SpeedPerMillisecond { get { return 0.011f; } }
        public override ushort AttackInterval { get { return 10000; } }
        public override ushort Money { get { return 15000; } } // Why not...?

        public Missingno(Dimension2D dim, Vector2 pos)
            :
            base(dim, pos)
        {
        }
    }
}
