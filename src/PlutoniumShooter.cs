/*
 * Long-range heavy tower that uses ShootingBuilding.Update and supplies only constants. It fires
 * 250-damage rockets every 1250 time units and starts with 1500 health.
 */
using System;
using Microsoft.Xna.Framework;

namespace OffenseDefense
{
    class PlutoniumShooter : ShootingBuilding
    {
        public override ushort ID
        {
            get { return (ushort)TextureID.tower3; }
        }

        /// <summary>
        /// FindEnemy treats these as half-extents: X is measured from the left edge and Y from the
        /// vertical center.
        /// </summary>
        public override Dimension2D Range
        {
            get { return new Dimension2D(490, 120); }
        }

        public override float BulletDamage
        {
            get { return 250; }
        }

        public override float BulletInterval
        {
            get { return 1250; }
        }

        public override ushort BulletID
        {
            get { return (ushort)TextureID.rocket; }
        }

        public override float BulletSpeed
        {
            get { return 0.43f; }
        }

        public override string BulletSound
        {
            get { return "lasershoot2"; }
        }

        public PlutoniumShooter(Dimension2D dim, Vector2 pos)
            : base(dim, pos)
        {
            health = 1500f;
        }
    }
}
