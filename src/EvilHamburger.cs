/*
 * A slow, heavy melee enemy built on the plain Enemy base. It is drawn as one whole texture with
 * no frames and attacks buildings with the base hit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class EvilHamburger : Enemy
    {
        public override ushort ID { get { return (ushort)TextureID.evilHamburger; } }

        public override float Damage { get { return 50f; } }
        public override float StartingHealth { get { return 750f; } }
        /// <summary>
        /// At 0.0288 per ms it moves under half a pixel per 16 ms update.
        /// </summary>
        public override float SpeedPerMillisecond { get { return 0.0288f; } }
        public override ushort AttackInterval { get { return 1500; } }
        public override ushort Money { get { return 150; } } // EVIL MUAHAHA

        public EvilHamburger(Dimension2D dim, Vector2 pos)
            :
            base(dim, pos)
        {
        }
    }
}
