/*
 * Mid-range tower built entirely on ShootingBuilding's default Update. It deals 10 damage every
 * 500 time units at bullet speed 0.7, uses its own shot sound, and starts with 500 health.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace OffenseDefense
{
    class UraniumShooter : ShootingBuilding
    {
        public override ushort ID
        {
            get { return (ushort)TextureID.tower1; }
        }

        /// <summary>
        /// This box is wider and taller than the radon tower's 190 by 125, but narrower than the
        /// plutonium tower's 490.
        /// </summary>
        public override Dimension2D Range
        {
            get { return new Dimension2D(290, 180); }
        }

        public override float BulletDamage
        {
            get { return 10; }
        }

        public override float BulletInterval
        {
            get { return 500; }
        }

        public override ushort BulletID
        {
            get { return 12; }
        }

        public override float BulletSpeed
        {
            get { return 0.7f; }
        }

        public override string BulletSound
        {
            get { return "lasershoot1"; }
        }

        public UraniumShooter(Dimension2D dim, Vector2 pos)
            : base(dim, pos)
        {
            health = 500f;
        }
    }
}
