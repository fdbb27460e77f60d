using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace OffenseDefense
{
    abstract class Building
    {
        public float health;
        public Vector2 pos;
        public int width, height;
        /// <summary>
        /// Identifies the building type; the same numbers appear as ids in BuildingBar.Property.
        /// </summary>
        public abstract ushort ID { get; }

        public virtual bool Invisible { get { return false; } }

        public Building()
        {
        }

        public Building(Dimension2D dim, Vector2 position)
        {
            width = dim.X;
            height = dim.Y;
            pos = position;
        }

        /// <summary>
        /// Note that this variable, because it is "ref", is available for modification.
        /// </summary>
        public virtual BuildingAction OnEnemyEncounter(ref Enemy e)
        {
            return BuildingAction.None;
        }

        /// <summary>
        /// returns if the building has been destroyed.
        /// </summary>
        public bool Attack(float damage)
        {
            // Damage is scaled by a global multiplier before it is subtracted.
            health -= damage * SpawnSystem.BuildingDamageMultiplier;
            //Building destroyed? :O
            return health <= 0f;
        }

        public void Draw(Texture2D tex, SpriteBatch sb)
        {
            sb.Draw(tex, pos, Color.White);
        }
    }
}
