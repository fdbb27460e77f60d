/*
 * The shared base for all enemies. Subclasses supply fixed stats through abstract properties, and
 * the constructor reads them. Update fades the red hit tint, then either moves the enemy right or,
 * while isAttacking, grows lastAttackTime. Attack tints the enemy red and subtracts damage scaled
 * by SpawnSystem.EnemyDamageMultiplier. AttackBuilding damages a building and maps its result to
 * an EnemyAction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    abstract class Enemy
    {
        public Vector2 pos;
        public float health;
        public int width, height;
        public bool isAttacking;
        public float lastAttackTime;
        public int target = -1;
        protected Color color = Color.White;

        public abstract ushort ID { get; }

        // Base stats
        public abstract float Damage { get; }
        public abstract float StartingHealth { get; }
        public abstract ushort AttackInterval { get; }
        public abstract float SpeedPerMillisecond { get; }
        public abstract ushort Money { get; }

        // Misc stats
        public virtual ushort? BulletTextureID { get { return null; } }
        public virtual float? BulletSpeed { get { return null; } }
        public virtual Dimension2D BulletRange { get { return null; } }
        public virtual string AttackSoundEffect { get { return null; } }

        public Enemy(Dimension2D dim, Vector2 position)
        {
            pos = position;
            // These virtual reads run the subclass overrides before the subclass constructor body;
            // subclasses return constants, so the values are ready.
            health = StartingHealth;
            width = dim.X;
            height = dim.Y;
            // The attack timer starts as though a full interval had already elapsed.
            lastAttackTime = AttackInterval;
        }

        public virtual void Update(float delta)
        {
            if (color.G < 255)
            {
                byte diff = (byte)delta;
                int compute = color.G + diff;
                if (compute >= 255) { color.B = 255; color.G = 255; }
                else { color.B += diff; color.G += diff; }
            }
            // Movement is always toward +X, e.g. 0.08 × 16 ms gives 1.28 pixels per update.
            if (!isAttacking) pos.X += delta * SpeedPerMillisecond;
            else lastAttackTime += delta;
        }

        public virtual void Draw(Texture2D tex, SpriteBatch sb)
        {
            sb.Draw(tex, pos, color);
        }

        public virtual EnemyAction AttackBuilding(ref Building b)
        {
            Sound.PlayRandom(Sound.SelectRandom("hit"));
            // The building's Attack result decides whether it is reported destroyed.
            if (!b.Attack(Damage)) return EnemyAction.None;
            return EnemyAction.DestroyBuilding;
        }

        public bool Attack(float damage)
        {
            // Pure red zeroes G and B, which Update then raises back toward white.
            color = Color.Red;
            // Damage 10 with a multiplier of 1.5 removes 15; a dead enemy hit again still returns
            // true.
            health -= damage * SpawnSystem.EnemyDamageMultiplier;
            return health <= 0;
        }
    }
}
