/*
 * Builds the row of build buttons along the bottom of the screen and reports which one was
 * clicked. Each Property holds a building's id, texture id, cost and tooltip text, and gets its
 * Button from Set, which the constructor calls for every entry. Update checks the buttons in array
 * order, feeds the shared tooltip when a button is hovered, and returns the clicked index.
 * BeginDraw and EndDraw must be called in that order so the tooltip is drawn after the buttons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OffenseDefense
{
    class BuildingBar
    {
        Texture2D barTex;
        Vector2 barPos;

        public class Property
        {
            public ushort id;
            public ushort texID;
            public uint cost;
            string text;

            public Button button;

            /// <summary>
            /// A textureID of -1 means the building's own id also serves as its texture id.
            /// </summary>
            public Property(ushort id, uint costs, string ttText, int textureID = -1)
            {
                this.id = id;
                this.cost = costs;
                this.text = ttText;

                if (textureID != -1)
                {
                    texID = (ushort)textureID;
                }
                else
                {
                    texID = id;
                }
            }

            /// <summary>
            /// Buttons are 26 by 26 with no label; their tooltip text gets a final line such as
            /// Cost: 20.
            /// </summary>
            public void Set(GraphicsDevice dev, Vector2 pos)
            {
                button = new Button(dev, new Color(200, 200, 200, 122), Color.White, pos, string.Empty, 0, 26, text + "\nCost: " + cost, 26);
            }
        }

        /// <summary>
        /// The index in this array is what Update returns, so callers map a click back to its entry
        /// by position.
        /// </summary>
        public Property[] buildings =
        {
            new Property((ushort)TextureID.mine, 20, "Mine\nIt's a mine! >:D", (int)TextureID.mineItem),
            new Property((ushort)TextureID.juice, 100, "Satan Juice\nSatan juice isn't just some marketing name for some healthy\norange juice... It works like lava!", -1),
            new Property((ushort)TextureID.fence, 250, "Rock\nRocks are a very efficient debris. They cost little, they are heavy,\nwhich makes it hard to move them away...\nThat's why the cost that much.", (int)TextureID.rockItem),
            new Property((ushort)TextureID.tower1, 1500, "Uranium shooter\nSome radioactive waste uranium is great for shooting!\nIt's cheap too!\nUnfortunatly, the uranium is heavy,\nso it doesn't reach very far but it does deal much damage!", (int)TextureID.uraniumItem),
            new Property((ushort)TextureID.tower2, 1000, "Radon Shooter \"Puncher\"\nThis building shoots very special bullets...\nThey push back enemys!\nRadon is pretty unstable thought. Use with care!", (int)TextureID.radonItem),
            new Property((ushort)TextureID.tower3, 10000, "Plutonium Rocket Launcher\nDon't mess with THIS.", (int)TextureID.plutoniumItem)
        };
        ToolTip tooltip;

        public BuildingBar(GraphicsDevice dev)
        {
            // The bar spans the full screen width, is 30 px tall and is drawn at y 420; the
            // buttons sit 2 px lower at y 422.
            barTex = Sprite.GenerateRectangle(Main.ScreenWidth, 30, new Color(128, 128, 128, 200), Color.Black, 2, dev);
            barPos = new Vector2(0, 420);
            tooltip = new ToolTip();
            // Buttons step 28 px apart, starting at 400 minus 14 per entry, which centers the row
            // near x 400: with six entries they run from 316 to 482.
            int off = 400 - (14 * buildings.Length);
            for (int i = 0; i < buildings.Length; ++i)
            {
                buildings[i].Set(dev, new Vector2(off + i * 28, 422));
            }
        }

        /// <summary>
        /// Returns -1, when no button has been pressed
        /// </summary>
        public int Update(Vector2 mousePos, bool leftMouseDown, GraphicsDevice dev)
        {
            tooltip.Position = mousePos;
            // The tooltip is hidden each frame before the buttons are checked; a hovered button in
            // HandleControl is the only place here that gives it text again.
            tooltip.draw = false;
            for (int i = 0; i < buildings.Length; i++)
            {
                // Returns on the first click, so buttons after it skip their Pressed call for that
                // frame.
                if (HandleControl(mousePos, leftMouseDown, dev, buildings[i].button))
                {
                    return i;
                }
            }
            return -1;
        }

        private bool HandleControl(Vector2 mouse, bool down, GraphicsDevice dev, Button b)
        {
            // Button.Pressed returns 0 when the mouse is outside, 1 while hovering and 2 on the
            // release that completes a click.
            switch (b.Pressed(mouse, down))
            {
                case 1: // Draw, set text
                    tooltip.SetText(b.toolTipText, dev, new Color(122, 122, 122, 122), Color.MediumPurple, 11, 18);
                    break;
                case 2: // Pressed!
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Draws everything that is not a string.
        /// Needed to draw the tooltips
        /// </summary>
        public void BeginDraw(SpriteBatch sb)
        {
            for (int i = 0; i < buildings.Length; ++i)
            {
                buildings[i].button.DrawNoFont(sb);
            }
        }

        public void EndDraw(SpriteBatch sb, SpriteFont font)
        {
            tooltip.Draw(sb, font);
        }
    }
}
