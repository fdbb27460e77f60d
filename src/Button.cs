/*
 * Clickable rectangle with an optional label and tooltip text. Pressed does the hit test, darkens
 * the tint for the hover and held states, and uses a ButtonPressed to report a click on release.
 * Draw and DrawNoFont paint with the tint left by the last Pressed call, so Pressed should run
 * before drawing each frame.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace OffenseDefense
{
    class Button
    {
        /// <summary>
        /// The background image
        /// </summary>
        private Texture2D tex;
        /// <summary>
        /// The position.
        /// </summary>
        private Vector2 pos, textPos;
        private ButtonPressed btnPressed = new ButtonPressed();
        /// <summary>
        /// The color
        /// </summary>
        private Color color = Color.White, fontClr;
        /// <summary>
        /// The text.
        /// </summary>
        public string text;

        public string toolTipText;
        int width, height;

        public Vector2 Position
        {
            set { ChangePosition(value); }
            get { return pos; }
        }

        /// <summary>
        /// With autoCenter, the given X becomes the button's horizontal center. textPos is derived
        /// after that shift, textOffSet px to the right and 3 px down.
        /// </summary>
        public Button(GraphicsDevice dev, Color color, Color fontColor, Vector2 position, string btext, int textOffSet, int bwidth, string tooltipText = null, int bheight = 22, bool autoCenter = false)
        {
            pos = position;
            text = btext;
            width = bwidth;
            height = bheight;
            fontClr = fontColor;

            toolTipText = tooltipText;

            if (autoCenter)
            {
                pos.X -= width / 2;
            }

            textPos = new Vector2(pos.X + textOffSet, pos.Y + 3);
            tex = Sprite.GenerateRectangle(width, height, color, Color.DarkSlateGray, 2, dev);
        }

        /// <summary>
        /// The Position setter always uses the default offset of 10, not the offset given to the
        /// constructor.
        /// </summary>
        private void ChangePosition(Vector2 position, int textOffSet = 10)
        {
            pos = position;
            textPos = new Vector2(pos.X + textOffSet, pos.Y + 3);
        }

        public byte Pressed(Vector2 mousePos, bool down)
        {
            // The tint returns to white on each call, then loses 50 per channel on hover (205) and
            // another 100 while held (105), so the byte channels never drop below zero.
            color = Color.White;
            if (mousePos.X >= pos.X && mousePos.X < pos.X + width)
            {
                if (mousePos.Y >= pos.Y && mousePos.Y < pos.Y + height)
                {
                    substract(ref color, 50);
                    if (down == true)
                    {
                        substract(ref color, 100);
                    }

                    if (btnPressed.Pressed(down)) return 2;
                    return 1;
                }
            }
            // Leaving the area clears any pending press, so a click counts only if it is released
            // over the button.
            btnPressed.Reset();
            return 0;
        }

        private static void substract(ref Color c, byte level)
        {
            c.R -= level;
            c.G -= level;
            c.B -= level;
        }

        public void Draw(SpriteBatch sb, SpriteFont font)
        {
            sb.Draw(tex, pos, color);
            sb.DrawString(font, text, textPos, fontClr);
        }

        public void DrawNoFont(SpriteBatch sb)
        {
            sb.Draw(tex, pos, color);
        }
    }
}
