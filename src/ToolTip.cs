/*
 * Keeps one bordered box texture sized to its text and places it beside a point, inside the 800 by
 * 450 screen. SetText makes the box visible and rebuilds the texture only when the text changes.
 * Position uses whatever texture exists when it is set, so a new size is placed correctly only
 * from the next Position set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OffenseDefense
{
    class ToolTip
	{
		#region Properties
		private Vector2 pos;
		public Vector2 Position
		{
			get { return pos; }
			set
			{
				pos = Vector2.Zero;
				if (tex == null)
					pos = new Vector2(value.X + 5, value.Y + 5);
				else
				{
					// The box goes right of the point if it fits, otherwise left, otherwise
					// centered on it, otherwise against the nearer edge. A 300-wide box at x 600
					// does not fit on the right (905 > 800), so it lands at x 295.
					if (value.X + 5 + tex.Width <= Main.ScreenWidth)
						pos.X = (value.X + 5);
					else if (value.X - 5 - tex.Width >= 0)
						pos.X = (value.X - 5 - tex.Width);
					else
					{
						int testX = (int)value.X - tex.Width / 2;
						int testX2 = (int)value.X + tex.Width / 2;

						if (testX >= 0 && testX2 <= Main.ScreenWidth)
							pos.X = testX;
						else if (value.X <= Main.ScreenWidth / 2)
							pos.X = 0;
						else
							pos.X = Main.ScreenWidth - tex.Width;
					}

					// A box that would run past the bottom is placed above the cursor instead.
					if (value.Y + 5 + tex.Height <= Main.ScreenHeight) //down
						pos.Y = (value.Y + 5);
					else
						pos.Y = (value.Y - tex.Height);
				}

				textPos = new Vector2(pos.X + 5, pos.Y);
			}
		}
		#endregion



		#region Vars
		Vector2 textPos;
		Texture2D tex;
		string text = null;
		public bool draw = false;
		#endregion



		#region Methods

		public void SetText(string displayText, GraphicsDevice dev, Color color, Color borderColor, int widthPerLetter = 11, int height = 18)
		{
			draw = true;
			if (displayText == text)
				return;
			text = displayText;
			int lines = 1;
			int length = 0;
			int maxLength = -1;
			// Line length counts the newline too. For "ab\ncde" that gives 2 lines of at most 3,
			// so with the defaults the box is 11 * 3 + 10 = 43 wide by 18 * 2 + 4 = 40 high.
			for (int i = 0; i < text.Length; i++)
			{
				length++;
				if (text[i] == '\n')
				{
					lines++;
					if (length > maxLength)
						maxLength = length;
					length = 0;
				}
			}
			if (length > maxLength)
				maxLength = length;
			// The texture of the old text is released first.
			if (tex != null)
				tex.Dispose();
			tex = Sprite.GenerateRectangle((widthPerLetter * maxLength) + 10, (height * lines) + 4, color, borderColor, 2, dev);
		}

		public void Draw(SpriteBatch sb, SpriteFont font)
		{
			if (!draw) return;
			sb.Draw(tex, pos, Color.White);
			sb.DrawString(font, text, textPos, Color.White);
		}
		#endregion
	}
}
