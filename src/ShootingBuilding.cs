/*
 * Base for towers that fire bullets at enemies. Subclasses supply range, bullet texture, speed,
 * damage, interval and sound through abstract or virtual properties. The constructor fixes the
 * muzzle offset, Update keeps the firing timer and spawns a bullet aimed at the target's center,
 * and FindEnemy chooses that target from the shared enemy list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace OffenseDefense
{
    abstract class ShootingBuilding : Building
    {
        protected Dimension2D relShootingPos;

        public abstract Dimension2D Range { get; }
        public abstract ushort BulletID { get; }
        public abstract float BulletSpeed { get; }
        public abstract float BulletDamage { get; }
        public abstract float BulletInterval { get; }
        protected float shootingDeltaTime;

        public virtual string BulletSound { get { return "bow1"; } }
        protected virtual Dimension2D RelativeShootingPosition { get { return null; } }


        /// <summary>
        /// RelativeShootingPosition is read during base construction; null selects the building
        /// center, using the width and height Building has just set.
        /// </summary>
        public ShootingBuilding(Dimension2D dim, Vector2 pos) : base(dim, pos)
        {
            if (RelativeShootingPosition == null)
            {
                relShootingPos = new Dimension2D(width / 2, height / 2);
            }
            else
            {
                relShootingPos = RelativeShootingPosition;
            }
        }

        /// <summary>
        /// At most one shot per call. The interval is spent even without a target, and delta is
        /// added after the check.
        /// </summary>
        public virtual void Update(float delta, ref List<Enemy> enemys, ref List<Bullet> bullets)
        {
            //Shooting time?
            if (shootingDeltaTime >= BulletInterval)
            {
                shootingDeltaTime -= BulletInterval;
                //Look for enemys...
                int en = FindEnemy(ref enemys);

                if (en != -1)
                {
                    if (BulletSound != null)
                    {
                        Sound.PlayRandom(BulletSound);
                    }
                    //Add new bullet.
                    bullets.Add(new Bullet(BulletID, new Vector2(pos.X + relShootingPos.X, pos.Y + relShootingPos.Y),
                        new Vector2(enemys[en].pos.X + enemys[en].width / 2, enemys[en].pos.Y + enemys[en].height / 2), BulletSpeed, BulletDamage));
                }
            }

            shootingDeltaTime += delta;
        }

        /// <summary>
        /// Accepts enemies whose position lies strictly inside X ± Range.X around the building's
        /// left edge and Y ± Range.Y around its vertical center. For pos (100, 200), height 40 and
        /// Range (290, 180), that is X in (-190, 390) and Y in (40, 400). Returns -1 for an empty
        /// list or when nothing is inside.
        /// </summary>
        protected int FindEnemy(ref List<Enemy> enemys)
        {
            int lowestDistance = int.MaxValue;
            int retVal = -1;

            int hr_x = (int)(this.pos.X + Range.X);
            int lr_x = (int)(this.pos.X - Range.X);

            int hr_y = (int)(this.pos.Y + this.height / 2 + Range.Y);
            int lr_y = (int)(this.pos.Y + this.height / 2 - Range.Y);


            for (int i = 0; i < enemys.Count; ++i)
            {
                if (hr_x > enemys[i].pos.X && lr_x < enemys[i].pos.X && hr_y > enemys[i].pos.Y && lr_y < enemys[i].pos.Y)
                {
                    // Distance is signed, so the smallest value belongs to the enemy with the
                    // largest X; enemies to the right count as negative and beat any to the left,
                    // and the first one wins ties.
                    int distance = (int)(this.pos.X - enemys[i].pos.X);
                    if (distance < lowestDistance)
                    {
                        lowestDistance = distance;
                        retVal = i;
                    }
                }
            }

            return retVal; //retVal is currently -1 if no enemy could be found within the range.
        }
    }
}
