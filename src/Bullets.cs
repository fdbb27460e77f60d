/*
 * Straight-line projectiles. The direction toward the target is fixed at construction as a unit
 * vector, plus an angle used to rotate the sprite. Each Update moves the bullet along that
 * direction. A hit passes its damage to the building's or enemy's Attack and returns whether that
 * target died. PushBullet also shoves the enemy along the bullet's path first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class Bullet
    {
        public ushort texID;
        float spd, dmg, ang;
        public Vector2 pos;
        protected Vector2 vel;

        public Bullet(ushort textureID, Vector2 position, Vector2 target, float speed, float damage)
        {
            this.texID = textureID;
            this.pos = position;
            this.spd = speed;
            this.dmg = damage;
            this.vel = (target - position);
            // The angle is taken from the raw offset; Normalize then leaves only direction, so spd
            // alone sets the pace.
            this.ang = (float)Math.Atan2(vel.Y, vel.X);
            this.vel.Normalize();
        }
        public void Update(float delta)
        {
            // Distance is spd times delta, e.g. 0.41 and 16 ms move 6.56 units.
            pos += vel * spd * delta;
        }
        public bool AttackBuilding(ref Building b)
        {
            return b.Attack(dmg);
        }
        public virtual bool AttackEnemy(ref Enemy e)
        {
            return e.Attack(dmg);
        }
        public void Draw(Texture2D tex, SpriteBatch sb)
        {
            // The sprite is rotated by the travel angle about its top-left corner.
            sb.Draw(tex, pos, null, Color.White, ang, Vector2.Zero, 1f, SpriteEffects.None, 0);
        }
    }
    class PushBullet : Bullet
    {
        public PushBullet(ushort textureID, Vector2 position, Vector2 target, float speed, float damage)
            : base(textureID, position, target, speed, damage)
        {
        }

        public override bool AttackEnemy(ref Enemy e)
        {
            // The push is 15 units along the unit direction; only Y is then clamped to keep the
            // enemy between 0 and ScreenHeight minus its height.
            e.pos += this.vel * 15;
            if (e.pos.Y < 0) { e.pos.Y = 0; }
            else if (e.pos.Y + e.height > Main.ScreenHeight) { e.pos.Y = Main.ScreenHeight - e.height; }
            // Damage applies after the push, so a killed enemy is still moved.
            return base.AttackEnemy(ref e);
        }
    }
}
