/*
 * A horizontal bar whose drawn width tracks a value. Set builds a red, dark-bordered rectangle
 * texture and a pixels-per-unit scale. Update resizes the destination rectangle, so Draw stretches
 * or squeezes the texture rather than cropping it. The parameterless constructor leaves no
 * texture, so Set must run before Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class HealthBar
    {
        float pxStep;
        Texture2D tex;
        Rectangle rect;

        public HealthBar()
        {
        }

        public HealthBar(GraphicsDevice dev, ushort width, ushort height, uint maxValue, Dimension2D pos)
        {
            Set(dev, width, height, maxValue, pos);
        }

        public void Set(GraphicsDevice dev, ushort width, ushort height, uint maxValue, Dimension2D pos)
        {
            this.tex = Sprite.GenerateRectangle(width, height, new Color(255, 0, 0, 222), new Color(0, 0, 0, 200), 1, dev);
            this.rect = new Rectangle(pos.X, pos.Y, width, height);
            // A 200-pixel bar with max 50 gives 4 pixels per unit; a value of 12.5 then draws 50
            // pixels wide.
            this.pxStep = width / (float)maxValue;
        }

        public void Update(float val)
        {
            // The cast truncates; values over maxValue draw wider than the original width.
            rect.Width = (int)(val * pxStep);
        }

        public void Draw(SpriteBatch sb)
        {
            sb.Draw(tex, rect, Color.White);
        }
    }
}
