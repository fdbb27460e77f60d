/*
 * Builds textures on a given graphics device by filling a row-major colour array, where pixel (x,
 * y) sits at index x + y * width, and uploading it with SetData. The methods make a solid fill, a
 * filled rectangle with a border, grey noise, and a "death shadow" that turns every visible pixel
 * of a source into grey noise. The overload that takes a texture reads that texture's pixels and
 * then passes them to the array overload.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace OffenseDefense
{
    class Sprite
    {
        public static Texture2D Generate(int width,int height,Color color,GraphicsDevice dev)
        {
            Texture2D sprite = new Texture2D(dev, width, height);

            Color[] color_a = new Color[width * height];

            for (int i = 0; i < color_a.Length; i++)
            {
                color_a[i] = color;
            }

            sprite.SetData(color_a);

            return sprite;
        }
        public static Texture2D GenerateRectangle(int width, int height, Color innerColor,Color borderColor, int borderThickness, GraphicsDevice dev)
        {
            Texture2D sprite = new Texture2D(dev, width, height);

            Color[] color_a = new Color[width * height];

            for (int i = 0; i < color_a.Length; i++)
            {
                color_a[i] = innerColor;
            }

            // The first width * borderThickness indices are the top borderThickness rows; with
            // width 10 and thickness 2 this paints indices 0 to 19.
            int end_i = width * borderThickness;
            for (int i = 0; i < end_i; i++)
            {
                color_a[i] = borderColor;
            }
            // The same number of indices, counted back from the end, forms the bottom rows.
            for (int i = color_a.Length - end_i; i < color_a.Length; i++)
            {
                color_a[i] = borderColor;
            }

            // Stepping by width lands on the first pixel of each row, so i + j is the j-th pixel
            // from the left and i + width - j - 1 is the j-th pixel from the right.
            for (int i = 0; i < color_a.Length; i += width)
            {
                for (int j = 0; j < borderThickness; j++)
                {
                    color_a[i + j] = borderColor;
                    color_a[i + width - j - 1] = borderColor;
                }
            }

            sprite.SetData(color_a);

            return sprite;
        }

        public static Texture2D GenerateRandomTexture(int width,int height,GraphicsDevice dev)
        {
            Texture2D sprite = new Texture2D(dev, width, height);

            Color[] color_a = new Color[width * height];

            // Seeding from a new Guid's hash gives calls made close together different sequences,
            // unlike a clock-based seed.
            Random r = new Random(Guid.NewGuid().GetHashCode());

            for (int i = 0; i < color_a.Length; i++)
            {
                // Next(256) yields 0 to 255, and using the same value for R, G and B makes an
                // opaque grey.
                byte c = (byte)r.Next(256);
                color_a[i] = new Color(c, c, c);
            }

            sprite.SetData(color_a);

            return sprite;

        }

        public static Texture2D GenerateDeathShadow(Texture2D tex)
        {
            Color[] color_a = new Color[tex.Width * tex.Height];

            tex.GetData<Color>(color_a);

            return GenerateDeathShadow(color_a, tex.Width, tex.Height, tex.GraphicsDevice);

        }
        /// <summary>
        /// current must hold width * height pixels in row-major order, because its length sets how
        /// many pixels are read and written.
        /// </summary>
        public static Texture2D GenerateDeathShadow(Color[] current,int width,int height,GraphicsDevice dev)
        {
            Texture2D sprite = new Texture2D(dev, width, height);

            // A new array starts as all-zero, transparent black, so source pixels with zero alpha
            // stay transparent in the result.
            Color[] color_a = new Color[current.Length];

            Random r = new Random(Guid.NewGuid().GetHashCode());

            for (int i = 0; i < color_a.Length; i++)
            {
                if(current[i].A != 0)
                {
                    byte c = (byte)r.Next(256);
                    color_a[i] = new Color(c, c, c);
                }
            }

            sprite.SetData(color_a);

            return sprite;

        }
    }
}
