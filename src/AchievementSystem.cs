/*
 * Shows one milestone message box at a time in the middle of the screen. UpdateAchievement maps a
 * finished wave number to a fixed title, description and colours, and passes them to
 * SetAchievement. SetAchievement sizes a rectangle texture to the text, centers it and stores it
 * as the current entry. Update lets the player dismiss that entry by clicking on it, Draw renders
 * it while it exists, and Destroy clears it. The current entry and its texture are always set and
 * cleared together, so Draw and Update only need to test the entry for null.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OffenseDefense
{
    class AchievementSystem
    {
        /// <summary>
        /// Plain data for one message: the text and colours come from the constructor, and
        /// SetAchievement fills in the three screen positions later.
        /// </summary>
        class Achievement
        {
            public string title;
            public string description;
            public Color border;
            public Color inner;
            public Color titleColor;

            public Vector2 pos;
            public Vector2 titlePos;
            public Vector2 descriptionPos;

            public Achievement(string title, string description, Color border, Color titleColor, Color innerColor)
            {
                this.title = title;
                this.description = description;
                this.border = border;
                this.titleColor = titleColor;
                inner = innerColor;
            }
        }

        /// <summary>
        /// Background texture for the current entry; Update also reads its Width and Height for the
        /// hit test.
        /// </summary>
        private Texture2D aTex;
        /// <summary>
        /// Entry currently on screen, or null when none is shown.
        /// </summary>
        private Achievement ca;

        /// <summary>
        /// Measures the text to size the box. lines starts at 2 for the title and the first
        /// description line, longestLine starts at the title length, and each '\n' adds a line.
        /// Characters are counted including the newline, so a line that ends in '\n' counts one
        /// longer. For wave 25 the first line counts 27, the second 39 and the title 8, giving 3
        /// lines, a width of 11*39+10 = 439 and a height of 18*3+4 = 58.
        /// </summary>
        private void SetAchievement(Achievement a, GraphicsDevice dev)
        {
            int lines = 2;
            int longestLine = a.title.Length;
            int lineLength = 0;

            for (int i = 0; i < a.description.Length; ++i)
            {
                ++lineLength;
                if(a.description[i] == '\n')
                {
                    if (lineLength > longestLine)
                        longestLine = lineLength;

                    lineLength = 0;
                    ++lines;
                }
            }

            // The last description line has no trailing newline, so it is checked after the loop.
            if (lineLength > longestLine)
                longestLine = lineLength;

            //W = 11*l + 10
            //H = 18*l + 4
            aTex = Sprite.GenerateRectangle(11 * longestLine + 10, 18 * lines + 4, a.inner, a.border, 2, dev);
            // Centers the box on the screen. The title sits 4 px right of and 3 px below its
            // corner, and the description sits one 18 px line below the title.
            a.pos = new Vector2(Main.ScreenWidth / 2 - aTex.Width / 2, Main.ScreenHeight / 2 - aTex.Height / 2);
            a.titlePos = new Vector2(a.pos.X + 4, a.pos.Y + 3);
            a.descriptionPos = new Vector2(a.titlePos.X, a.titlePos.Y + 18);

            // Replaces any entry still showing; the old one is dropped without being dismissed.
            ca = a;
        }

        public void Destroy()
        {
            //Delete( Don't waste any memory )
            ca = null;
            aTex = null;
        }

        /// <summary>
        /// The hit test is widened by 5 px on the left and top edges. Dismissal goes through
        /// dismiss, so it fires when the button is released over the box; moving the mouse off the
        /// box clears a pending press.
        /// </summary>
        public void Update(Dimension2D mousePos, bool down)
        {
            if(ca != null)
            {
                if(mousePos.X + 5 > ca.pos.X && mousePos.X < ca.pos.X + aTex.Width && mousePos.Y + 5 > ca.pos.Y && mousePos.Y < ca.pos.Y + aTex.Height)
                {
                    //Hahaha, to dismiss the "Achievement", you must click on it!
                    if(dismiss.Pressed(down))
                    {
                        //The achievement will be GC'ed.
                        ca = null;
                        aTex = null;
                    }
                }
                else
                {
                    dismiss.Reset();
                }
            }
        }

        /// <summary>
        /// Tracks press and release for the click that dismisses the current entry.
        /// </summary>
        private ButtonPressed dismiss = new ButtonPressed();

        /// <summary>
        /// Only the listed wave numbers show a message; any other value leaves the current entry
        /// untouched. Every case uses a MediumPurple border and a dark gray fill with alpha 222,
        /// differing only in text and title colour.
        /// </summary>
        public void UpdateAchievement(uint wave, GraphicsDevice dev)
        {
            switch(wave)
            {
                case 5:
                    SetAchievement(new Achievement(
                        "It still stands!",
                        "You made it trough wave 5!",
                        Color.MediumPurple,
                        Color.Yellow,
                        new Color(20, 20, 20 ,222)),
                        dev);
                    break;

                case 10:
                    SetAchievement(new Achievement(
                        "Hero",
                        "You don't give up, you made it trough wave 10!",
                        Color.MediumPurple,
                        Color.Blue,
                        new Color(20, 20, 20, 222)),
                        dev);
                    break;

                case 15:
                    SetAchievement(new Achievement(
                        "\"Peace\"-keeper",
                        "You didn't surrender, did you? You're awesome!",
                        Color.MediumPurple,
                        Color.Gold,
                        new Color(20, 20, 20, 222)),
                        dev);
                    break;

                case 20:
                    SetAchievement(new Achievement(
                        "Things got real",
                        "Keep fighting, soldier!",
                        Color.MediumPurple,
                        Color.Red,
                        new Color(22, 22, 22, 222)),
                        dev);
                    break;

                case 25:
                    SetAchievement(new Achievement(
                        "Keep on!",
                        "What you're about to face,\nis something no one ever wants to face.",
                        Color.MediumPurple,
                        Color.Red,
                        new Color(22, 22, 22, 222)),
                        dev);
                    break;

                // Wave 26 directly follows wave 25, so two messages can come on consecutive waves;
                // the second replaces the first if it was not dismissed.
                case 26:
                    SetAchievement(new Achievement(
                        "You won the game!",
                        "You've did the impossible!(at this difficulty, at least)",
                        Color.MediumPurple,
                        Color.Red,
                        new Color(22, 22, 22, 222)),
                        dev);
                    break;

                case 30:
                    SetAchievement(new Achievement(
                        "How far do you go?!",
                        "You must like the game! You earn an imaginary cookie!",
                        Color.MediumPurple,
                        Color.Yellow,
                        new Color(22, 22, 22, 222)),
                        dev);
                    break;

                case 50:
                    SetAchievement(new Achievement(
                        "Pretty far I guess.",
                        "Are you illuminati?!",
                        Color.MediumPurple,
                        Color.Yellow,
                        new Color(22, 22, 22, 222)),
                        dev);
                    break;

                case 75:
                    SetAchievement(new Achievement(
                        "What IS far?!",
                        "?!",
                        Color.MediumPurple,
                        Color.Yellow,
                        new Color(22, 22, 22, 222)),
                        dev);
                    break;

                case 100:
                    SetAchievement(new Achievement(
                        "HOW DO YOU DID YOU HOW CAN YOU...?!",
                        "?!",
                        Color.MediumPurple,
                        Color.Yellow,
                        new Color(22, 22, 22, 222)),
                        dev);
                    break;
            }
        }

        /// <summary>
        /// The title uses the entry's own colour, while the description is always white.
        /// </summary>
        public void Draw(SpriteBatch sb, SpriteFont font)
        {
            if(ca != null)
            {
                sb.Draw(aTex, ca.pos, Color.White);
                sb.DrawString(font, ca.title, ca.titlePos, ca.titleColor);
                sb.DrawString(font, ca.description, ca.descriptionPos, Color.White);
            }
        }
    }
}
