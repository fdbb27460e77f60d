/*
 * Extension helpers that turn a texture's size or a vector's position into a Dimension2D, copy a
 * rectangular block out of a row-major colour array, and invert a colour.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace OffenseDefense
{
    static class SpriteHelper
    {
        public static Dimension2D ToDimension2D(this Texture2D tex)
        {
            return new Dimension2D(tex.Width, tex.Height);
        }
        public static Dimension2D ToDimension2D(this Vector2 pos)
        {
            // The int casts drop the fractional part toward zero, so (3.7, -1.2) becomes (3, -1).
            return new Dimension2D((int)pos.X, (int)pos.Y);
        }
        public static Color[] GetPieceOf(this Color[] current, int width,Rectangle rect)
        {
            Color[] new_col = new Color[rect.Width * rect.Height];

            for (int i = 0; i < rect.Width; i++)
            {
                for (int j = 0; j < rect.Height; j++)
                {
                    // width is the source row length; for width 10 and rect at (2, 3), destination
                    // (1, 1) is index 5 and reads source 1 + 2 + 4 * 10 = 43.
                    new_col[i + j * rect.Width] = current[i + rect.X + (j+rect.Y) * width];
                }
            }

            return new_col;
        }

        public static Color InvertedColor(this Color c)
        {
            // Starting from White keeps alpha at 255, so the result is opaque whatever the input's
            // alpha.
            Color ret = Color.White;
            ret.R = (byte)(255 - c.R);
            ret.G = (byte)(255 - c.G);
            ret.B = (byte)(255 - c.B);
            return ret;
        }
    }
}
