/*
 * Fast, weak tower that fires push bullets. Its Update repeats the base timing and targeting but
 * creates a PushBullet instead of a Bullet. The other members are constants for range, damage,
 * interval, bullet texture, speed and sound, plus 250 starting health.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OffenseDefense
{
    class RadonShooter : ShootingBuilding
    {
        public override ushort ID
        {
            get { return (ushort)TextureID.tower2; }
        }

        public override Dimension2D Range
        {
            get { return new Dimension2D(190, 125); }
        }

        public override float BulletDamage
        {
            get { return 2.50f; }
        }

        public override float BulletInterval
        {
            get { return 400; }
        }

        public override ushort BulletID
        {
            get { return 22; }
        }

        public override float BulletSpeed
        {
            get { return 1.21f; }
        }

        public override string BulletSound
        {
            get { return "lasershoot2"; }
        }

        public RadonShooter(Dimension2D dim, Vector2 pos)
            : base(dim, pos)
        {
            health = 250f;
        }

        /// <summary>
        /// Fires at most once per call, and leftover time carries over; with delta 16, the 400
        /// interval gives a shot about every 25 calls. The interval is spent even when no enemy is
        /// in range, and delta is added after the check, so this call's time counts toward the next
        /// shot.
        /// </summary>
        public override void Update(float delta, ref List<Enemy> enemys, ref List<Bullet> bullets)
        {
            //Shooting time?
            if (shootingDeltaTime >= BulletInterval)
            {
                shootingDeltaTime -= BulletInterval;
                //Look for enemys...
                int en = FindEnemy(ref enemys);

                // The shot starts at relShootingPos, which is the building center unless
                // RelativeShootingPosition is overridden.
                if (en != -1)
                {
                    if (BulletSound != null)
                    {
                        Sound.PlayRandom(BulletSound);
                    }
                    //Add new bullet.
                    bullets.Add(new PushBullet(BulletID, new Vector2(pos.X + relShootingPos.X, pos.Y + relShootingPos.Y),
            new Vector2(enemys[en].pos.X + enemys[en].width / 2, enemys[en].pos.Y + enemys[en].height / 2), BulletSpeed, BulletDamage));
                }
            }
            shootingDeltaTime += delta;
        }
    }
}
