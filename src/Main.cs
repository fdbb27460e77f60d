/*
 * Hosts the game loop. Every frame is drawn at a fixed 800 by 450 into a render target, which is
 * then stretched over destRect: the window, or in fullscreen the whole display. Update first
 * counts frames, reads the mouse and handles the Escape, F2, F11, F3 and P keys. It then runs
 * either the difficulty menu or the SpawnSystem built from the chosen difficulty. Choosing a
 * difficulty nulls the menu's objects, so all code that uses them is guarded by
 * isSelectingDifficulty.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace OffenseDefense
{
    public class Main : Game
    {
		#region Required
		public const ushort ScreenWidth = 800, ScreenHeight = 450;
		GraphicsDeviceManager graphics;
		SpriteBatch spriteBatch;
		SpriteFont font, minorFont;
		Dimension2D mousePos;
		Color mouseColor = Color.White;
		Texture2D mouseTex;
		bool fullscreen;
		/// <summary>
		/// Holds the number of frames counted over the last full second. The starting value shows
		/// until the first second has passed.
		/// </summary>
		public static float FPS = 3.14f;
		ushort FPS_frames;
		float FPS_time;
		/// <summary>
		/// The area the render target is stretched onto. F11 switches it between the window size
		/// and the display size.
		/// </summary>
		static Rectangle destRect = new Rectangle(0, 0, ScreenWidth, ScreenHeight);
		KeyPressed fullscreenKey = new KeyPressed();
		KeyPressed muteKey = new KeyPressed();
		KeyPressed pauseKey = new KeyPressed();
		KeyPressed screenshotKey = new KeyPressed();
		byte lastScreenShotTaken = 0;
		SpawnSystem system;
		bool isSelectingDifficulty = true;
		Button[] difficultyButtons;
		ToolTip difftt;
		Texture2D logo;
		Vector2 logoPos;
		/// <summary>
		/// Values passed to the SpawnSystem constructor, each matched to the difficulty button with
		/// the same index. The array's length sets how many buttons there are, so each entry needs
		/// a button assigned in LoadContent.
		/// </summary>
		static readonly float[] difficulties = new float[] {
			(1f / 2),
			(1f / 1.3333333f),
			1f,
			1.285369f,
			1.8f,
			2.6f,
			5f,
            25f
        };
        Vector2 textPos;
		#endregion

		public Main()
		{
			graphics = new GraphicsDeviceManager(this);
			Content.RootDirectory = "Content";
			// A variable time step makes each Update receive the real elapsed time, which the FPS
			// counter relies on.
			IsFixedTimeStep = false;
		}

		protected override void Initialize()
		{
			graphics.PreferredBackBufferWidth = ScreenWidth;
			graphics.PreferredBackBufferHeight = ScreenHeight;
			graphics.IsFullScreen = false;
			graphics.ApplyChanges();
			// Created after the device exists, at the fixed screen size whatever the window size.
			// Screenshots are saved at 800 by 450.
			renderTarget = new RenderTarget2D(GraphicsDevice, ScreenWidth, ScreenHeight);

			base.Initialize();
		}

		private Button newButton(string text, Color b, Color f, string desc)
		{
			return new Button(GraphicsDevice, b, f, Vector2.Zero, text, 5, 250, desc, 22, false);
		}


		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);

			font = Content.Load<SpriteFont>("other/font");
			minorFont = Content.Load<SpriteFont>("other/mf");

			logo = Content.Load<Texture2D>("tex/od");
			// Drawn at scale 2, the logo spans from 400 - width to 400 + width, which centers it
			// horizontally.
			logoPos = new Vector2((ScreenWidth / 2 - logo.Width), 20);

			Sound.LoadAll(Content);
            
			//Buttons...
			difftt = new ToolTip();
			difficultyButtons = new Button[difficulties.Length];

			difficultyButtons[0] = newButton("2spooky4me", Color.Lime, Color.Black, "Not 2 hard on me pzl im new dont want 2 b spooked 4 lif");
			difficultyButtons[1] = newButton("Meh", Color.Beige, Color.Black, "Not to easy, but definitely not to hard");
			difficultyButtons[2] = newButton("Normal", Color.Green, Color.White, "You can do this, but you must at least try");
			difficultyButtons[3] = newButton("Hard", Color.Red, Color.Black, "This difficulty is hard to beat");
			difficultyButtons[4] = newButton("Life is tough", Color.Violet, Color.White, "This is really, really hard.\nIf you can beat this, you're awesome in this game");
			difficultyButtons[5] = newButton("Death", Color.Black, Color.White, "You won't survive");
			difficultyButtons[6] = newButton("O_O", Color.Yellow, Color.Red, "You can't survive");
			difficultyButtons[7] = newButton("y do u do dis", Color.Aqua, Color.Red, "how could u do dis to me?");


			// Centers the 250-wide buttons. startX = 400 - 125 = 275 and startY = 225 - 180 + 115
			// = 160, and the eight buttons step down by 30 to y 370.
			int startX = (ScreenWidth / 2) - 100 - 25;
			int startY = (ScreenHeight / 2) - 30 * (difficultyButtons.Length - 2) + 15 + 100; 

			for (byte i = 0; i < difficultyButtons.Length; i++)
				difficultyButtons[i].Position = new Vector2(startX, startY + 30 * i);

			textPos = new Vector2(153, 428);
			mouseTex = Sprite.GenerateRandomTexture(5, 5, GraphicsDevice);
		}

		protected override void UnloadContent()
		{

		}

		protected override void Update(GameTime gameTime)
		{
			KeyboardState state = Keyboard.GetState();

			FPS_frames++;
			FPS_time += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
			// Once a full second has accumulated, the frame count becomes the FPS value. Any time
			// past 1000 ms is dropped.
			if (FPS_time >= 1000)
			{
				FPS = FPS_frames;
				FPS_time = 0;
				FPS_frames = 0;
			}

			MouseState ms = Mouse.GetState();
			mousePos = new Dimension2D(ms.X, ms.Y);
			mouseColor = ms.LeftButton == ButtonState.Pressed ? Color.Red : Color.White;

			if (state.IsKeyDown(Keys.Escape))
				Exit();

			// One screenshot per press of F2, however long it is held.
			if (screenshotKey.Pressed(state.IsKeyDown(Keys.F2)))
				TakeScreenshot(gameTime.ElapsedGameTime.Ticks);

			if (fullscreenKey.Pressed(state.IsKeyDown(Keys.F11)))
			{
				fullscreen = !fullscreen;
				graphics.ToggleFullScreen();
				if (fullscreen)
					destRect = new Rectangle(0, 0, GraphicsDevice.DisplayMode.Width, GraphicsDevice.DisplayMode.Height);
				else
					destRect = new Rectangle(0, 0, ScreenWidth, ScreenHeight);
			}

			if (muteKey.Pressed(state.IsKeyDown(Keys.F3)))
			{
				Sound.Muted = !Sound.Muted;
			}

			if (isSelectingDifficulty)
			{

				difftt.draw = false;
				difftt.Position = mousePos.ToVector2();
				byte i = 0;
				for (; i < difficultyButtons.Length; i++)
				{
					// A result of 1 shows the button's description, and 2 starts the game with the
					// difficulty value at the same index.
					switch (difficultyButtons[i].Pressed(mousePos.ToVector2(), ms.LeftButton == ButtonState.Pressed))
					{
						case 1:
                            difftt.SetText(difficultyButtons[i].toolTipText, GraphicsDevice, new Color(50, 50, 50, 122), Color.DarkViolet, 11, 18);
							break;
						case 2:
							system = new SpawnSystem(difficulties[i]);
							system.LoadContent(Content, GraphicsDevice);
							isSelectingDifficulty = false;
							// The menu objects are released here, so the loop must stop at once,
							// since its condition would read Length from the null array. A plain
							// break only leaves the switch, which is why i is set to 255 and
							// checked below.
							difficultyButtons = null;
							difftt = null;
							logo = null;
							
							i = 255;
							break;
					}
					if (i == 255) break;
				}
			}
			else
			{
				if (pauseKey.Pressed(state.IsKeyDown(Keys.P)))
				{
					paused = !paused;
				}
				if (!paused)
					system.Update(gameTime, mousePos, ms.LeftButton == ButtonState.Pressed, ms.RightButton == ButtonState.Pressed);
			}

			base.Update(gameTime);
		}

		bool paused = false;
		RenderTarget2D renderTarget;
		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.SetRenderTarget(renderTarget);
			GraphicsDevice.Clear(Color.Blue);

			// Point sampling keeps pixels sharp when the image is stretched. The cursor square is
			// drawn last so it lies above everything else.
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, null, null);
				if (isSelectingDifficulty)
				{
					for (byte i = 0; i < difficultyButtons.Length; i++)
						difficultyButtons[i].Draw(spriteBatch, font);

					spriteBatch.Draw(logo, logoPos, null, Color.White, 0, Vector2.Zero, 2f, SpriteEffects.None, 0);
					spriteBatch.DrawString(font, "Thank you for playing this game! - melsania", textPos, Color.Yellow);

					difftt.Draw(spriteBatch, font);
				}
				else
				{
					system.Draw(spriteBatch, font, minorFont);
				}

				spriteBatch.Draw(mouseTex, mousePos.ToVector2(), mouseColor);
			spriteBatch.End();

			GraphicsDevice.SetRenderTarget(null);

			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, null, null);
				spriteBatch.Draw(renderTarget, destRect, Color.White);
			spriteBatch.End();
		}

		/// <summary>
		/// Saves the render target's current contents. Because this runs in Update, that is the
		/// frame drawn by the previous Draw.
		/// </summary>
		private void TakeScreenshot(long tick)
		{
			DateTime d = DateTime.Now;
			string dir = "Screenshots";
			// The name holds only the day, month, year, hour and minute, so a second shot within
			// the same minute finds it taken.
			string fn = Path.Combine(dir, "screenshot_") + d.Day + "-" + d.Month + "-" + d.Year + "__" + d.Hour + "-" + d.Minute + "___" + ".png";

			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			if (File.Exists(fn))
			{
				lastScreenShotTaken++;
				// Replaces the last underscore before .png with the counter. The first shot of a
				// minute gets the plain name and sets the counter to 1, the next ends in __2.png,
				// and the one after in __3.png.
				fn = fn.Remove((fn.Length) - 5, 1).Insert(fn.Length - 5, lastScreenShotTaken.ToString());
			}
			else
				lastScreenShotTaken = 1;

			File.Create(fn).Close();

			Stream f = File.OpenWrite(fn);
			renderTarget.SaveAsPng(f, ScreenWidth, ScreenHeight);
			f.Dispose();
		}
    }
}
