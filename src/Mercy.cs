/*
 * A very strong boss enemy on the plain Enemy base, with no frames and the inherited melee hit. It
 * has 26000 health, 1000 damage every 4999 ms and a slow pace.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class Mercy : Enemy
    {
        public override ushort ID { get { return (ushort)TextureID.mercy; } }

        public override float Damage { get { return 1000; } }
        public override float StartingHealth { get { return 26000; } }
        public override float SpeedPerMillisecond { get { return 0.05f; } }
        public override ushort AttackInterval { get { return 4999; } }
        /// <summary>
        /// The reward is 65535, the largest value a ushort holds.
        /// </summary>
        public override ushort Money { get { return ushort.MaxValue; } } // NUUUGH

        public Mercy(Dimension2D dim, Vector2 pos)
            :
            base(dim, pos)
        {
        }
    }
}
