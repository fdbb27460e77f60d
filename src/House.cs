/*
 * Plain building with the fixed ID 2 and 25 starting health, with no behaviour of its own beyond
 * Building.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace OffenseDefense
{
    class House : Building
    {
        public override ushort ID
        {
            get { return 2; }
        }

        public House(Dimension2D dim, Vector2 pos)
            : base(dim, pos)
        {
            health = 25;
        }
    }
}
