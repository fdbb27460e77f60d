/*
 * Mutable integer pair used for sizes, offsets and ranges. As a class it is shared by reference,
 * and ToVector2 converts it for drawing positions.
 */
using Microsoft.Xna.Framework;

namespace OffenseDefense
{
    class Dimension2D
    {
        public int X;
        public int Y;

        public Dimension2D(int x = 0, int y = 0)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return "{ " + X + ", " + Y + " }";
        }

        public Vector2 ToVector2()
        {
            return new Vector2(X, Y);
        }
    }
}
