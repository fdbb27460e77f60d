/*
 * Runs one match of a wave-based defence game. It loads textures, plans each wave's enemy groups,
 * spawns them past the left edge, moves enemies and bullets, resolves hits in both directions and
 * draws the field and interface. LoadContent must run once before Update or Draw, because it fills
 * the texture table, creates the headquarter and plans the first wave. Each Update reads input for
 * wave advance, building placement, click attacks and building removal, then steps enemies, both
 * bullet lists, shooting buildings, group spawning, death shadows and money balloons. The
 * headquarter is kept at index 0 of the building list, and losing the building at that index ends
 * the game.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace OffenseDefense
{
    /// <summary>
    /// Every method below works on these fields. bbSelectedID and money are public, and the three
    /// multipliers are static, so they are shared by all instances.
    /// </summary>
    class SpawnSystem
    {
        /// <summary>
        /// The game-over picture, its top-left corner and the corner of the prompt drawn under it.
        /// gameOverColor also tints the next-wave prompt, so that prompt stays black until a game
        /// over starts the colour swing.
        /// </summary>
        private Texture2D gameOverTex;
        private Vector2 gameOverPos, gameOverTextPos;
        private Color gameOverColor = Color.Black;
        /// <summary>
        /// True while the game-over colour fades toward black, false while it brightens toward
        /// white. It starts false, so the colour first rises from black.
        /// </summary>
        private bool changeGameOverColor;
        /// <summary>
        /// One generator serves the fade speed, bullet aim and spawn positions.
        /// </summary>
        private Random ran;
        private Vector2 mousePos;
        private GraphicsDevice dev;
        private Button buyStuff;
        private BuyMenu bmenu;
        private BuildingBar buildingBar;
        private AchievementSystem asys;
        private Color buildingBuildColor;
        /// <summary>
        /// Each KeyPressed follows one input from frame to frame. lmouse is read by building
        /// placement, click attacks and the game-over exit.
        /// </summary>
        private KeyPressed lmouse = new KeyPressed()
        , rmouse = new KeyPressed()
        , toggleUIKey = new KeyPressed()
        , nextWaveKey = new KeyPressed();
        /// <summary>
        /// Both arrays are indexed by TextureID value: the groups of a type still to spawn in this
        /// wave, and how many enemies each group holds.
        /// </summary>
        private uint[] enemyGroupsToSpawn, enemyGroupsNumParticipators;//math is fun!
        /// <summary>
        /// Despite the names, enemysSpawnInterval accumulates milliseconds toward the next group,
        /// and edSpawnTimes holds the fixed gap between groups. A type whose gap is zero is never
        /// spawned.
        /// </summary>
        private float[] enemysSpawnInterval, edSpawnTimes;
        private HealthBar hqHealth;
        private Vector2 hqDrawPos;
        private Texture2D[] textures;
        /// <summary>
        /// Replaced with an empty list at the start of each wave.
        /// </summary>
        private List<Enemy> enemys;
        private List<DeathShadow> deathShadows;
        private List<TextBalloon> balloons;
        private List<Building> buildings;
        /// <summary>
        /// bBullets are enemy shots that damage buildings. eBullets are passed to shooting
        /// buildings and damage enemies.
        /// </summary>
        private List<Bullet> eBullets, bBullets;
        /// <summary>
        /// Index of the building-bar entry being placed, or -1 when nothing is selected.
        /// </summary>
        public int bbSelectedID = -1;
        public static float BuildingDamageMultiplier = 1F;
        public static float EnemyDamageMultiplier = 1F;
        public static float MoneyMultiplier = 1F;
        /// <summary>
        /// Unsigned, so every purchase compares against the cost before subtracting.
        /// </summary>
        public ulong money = 1000;
        private uint wave;//wave number, not the reference to the index
        /// <summary>
        /// waveTime is the span in milliseconds over which each type's groups are spread.
        /// difficulty scales group counts and group sizes in NextWave.
        /// </summary>
        private float difficulty = 1F, waveTime = 30000;
        /// <summary>
        /// gotoNextWave turns true once every group of the wave has spawned. nextWavePending turns
        /// true after that, once no enemy is left, and holds until Enter is pressed.
        /// </summary>
        private bool gotoNextWave, nextWavePending, gameOver, showUI = true;
        /// <summary>
        /// Passed by ref to the buy menu, so purchases there can change the damage of a click on an
        /// enemy.
        /// </summary>
        private float clickOnEnemyDamage = 5F;
        

        /// <summary>
        /// Only stores the difficulty and creates helpers. The health bar gets its size and maximum
        /// later, when the headquarter exists.
        /// </summary>
        public SpawnSystem(float diff)
        {
            difficulty = diff;
            ran = new Random();
            hqHealth = new HealthBar();
            asys = new AchievementSystem();
        }

        /// <summary>
        /// The order matters. The buy menu is created before NewHeadquarter because the health
        /// handler it triggers calls bmenu.HealthChanged. NextWave runs last because it sizes its
        /// arrays from the filled texture table.
        /// </summary>
        public void LoadContent(ContentManager Content, GraphicsDevice device)
        {
                
            dev = device;
            // The store button that opens the buy menu.
            buyStuff = new Button(dev, new Color(200, 0, 0, 200), Color.White, new Vector2(700, 16), "Store", 5, 80, null, 22,false);

            buildingBar = new BuildingBar(dev);
            
            // 28 slots indexed by TextureID value. Slots 12, 20 and 22 hold generated rectangles
            // rather than loaded files.
            textures = new Texture2D[28];
            textures[(int)TextureID.farmer] = Content.Load<Texture2D>("tex/farmer");
            textures[(int)TextureID.hq] = Content.Load<Texture2D>("tex/hq");
            textures[(int)TextureID.bowman] = Content.Load<Texture2D>("tex/bowman");
            textures[(int)TextureID.arrow] = Content.Load<Texture2D>("tex/arrow1");
            textures[(int)TextureID.knight] = Content.Load<Texture2D>("tex/knight");
            textures[(int)TextureID.evilHamburger] = Content.Load<Texture2D>("tex/hamburger guy");
            textures[(int)TextureID.mine] = Content.Load<Texture2D>("tex/mine");
            textures[(int)TextureID.hamburger] = Content.Load<Texture2D>("tex/hamburger");
            textures[(int)TextureID.juice] = Content.Load<Texture2D>("tex/juice");
            textures[(int)TextureID.bomb] = Content.Load<Texture2D>("tex/bomb");
            textures[(int)TextureID.tower1] = Content.Load<Texture2D>("tex/tower1");
            textures[12] = Sprite.GenerateRectangle(18, 6, new Color(71, 255, 84), new Color(64, 255, 77), 1, dev);
            textures[(int)TextureID.uraniumItem] = Content.Load<Texture2D>("tex/icons/uranium");
            textures[(int)TextureID.rock] = Content.Load<Texture2D>("tex/0");
            textures[(int)TextureID.fence] = Content.Load<Texture2D>("tex/fence");
            textures[(int)TextureID.mineItem] = Content.Load<Texture2D>("tex/icons/mine");
            textures[(int)TextureID.rockItem] = Content.Load<Texture2D>("tex/icons/rock");
            textures[(int)TextureID.cow] = Content.Load<Texture2D>("tex/cow");
            textures[(int)TextureID.gunman] = Content.Load<Texture2D>("tex/gunman");
            textures[20] = Sprite.GenerateRectangle(12, 4, Color.FromNonPremultiplied(10, 10, 10, 255), Color.Black, 1, dev);
            textures[(int)TextureID.tower2] = Content.Load<Texture2D>("tex/tower2");
            textures[22] = Sprite.GenerateRectangle(8, 8, Color.Red, Color.FromNonPremultiplied(200, 0, 0, 255), 2, dev);
            textures[(int)TextureID.radonItem] = Content.Load<Texture2D>("tex/icons/radon");
            textures[(int)TextureID.rocket] = Content.Load<Texture2D>("tex/rocket");
            textures[(int)TextureID.tower3] = Content.Load<Texture2D>("tex/tower3");
            textures[(int)TextureID.plutoniumItem] = Content.Load<Texture2D>("tex/icons/plutonium");
            textures[(int)TextureID.snipar] = Content.Load<Texture2D>("tex/snipar");

            // Drawn at four times its size when the game is over.
            gameOverTex = Content.Load<Texture2D>("tex/go");
            bmenu = new BuyMenu(dev);
            // Creates the building list with the headquarter at index 0, then plans wave 1,
            // because wave starts at 0 and NextWave increments it first.
            NewHeadquarter();
            NextWave();
            
        }

        /// <summary>
        /// Builds a 160 by 450 headquarter at (648, 0) into a fresh list, so it lands at index 0.
        /// It then subscribes to the static Headquarter events and calls both handlers once to
        /// initialise the health bar and the buy menu.
        /// </summary>
        private void NewHeadquarter()
        {
            var first = new Headquarter(new Dimension2D(160, 450), new Vector2(648, 0));
            // The HQ sprite is drawn against the right edge of the screen.
            hqDrawPos.X = Main.ScreenWidth - 160;
            Reset();
            buildings.Add(first);
            Headquarter.OnHealthChange += Headquarter_OnHealthChange;
            Headquarter.OnMaxHealthChange += Headquarter_OnMaxHealthChange;
            Headquarter_OnMaxHealthChange();
            Headquarter_OnHealthChange();
        }
        /// <summary>
        /// Drops every building by replacing the list rather than clearing it.
        /// </summary>
        private void Reset()
        {
            buildings = new List<Building>();
        }
        /// <summary>
        /// Advances the wave counter and recomputes, for every enemy type, how many groups spawn
        /// and how large each group is. Enemies restart from an empty list. Bullets, death shadows
        /// and balloons are created only on the first call and carry over between waves. The
        /// per-type arrays are reallocated, so any type not set below has zero groups.
        /// </summary>
        private void NextWave()
        {
            wave++;
            
            enemys = new List<Enemy>();
            if (eBullets == null)
            {
                eBullets = new List<Bullet>();
                bBullets = new List<Bullet>();
                deathShadows = new List<DeathShadow>();
                balloons = new List<TextBalloon>();
            }
            enemyGroupsToSpawn = new uint[textures.Length];
            enemyGroupsNumParticipators = new uint[textures.Length];
            enemysSpawnInterval = new float[textures.Length];
            edSpawnTimes = new float[textures.Length];

            gotoNextWave = false;

            // Every type defaults to groups of one. A type that never gets groups keeps this
            // value, but the spawner skips it anyway.
            int i;
            for (i = 0; i < textures.Length; i++)
            {
                enemyGroupsNumParticipators[i] = 1;
            }

            //farmer - time is everything
            uint farmerWave = wave;
            // With difficulty 1 the threshold is 16. Before it, wave w gives 2w+1 farmer groups of
            // 3+w/2 (wave 4: 9 groups of 5). From it on, both counts shrink as the waves go on:
            // the groups from twice the threshold plus one, by two a wave.
            if (wave < (uint)(18F - difficulty * 2F))
            {
                enemyGroupsToSpawn[(int)TextureID.farmer] = farmerWave * 2 + 1;
                enemyGroupsNumParticipators[(int)TextureID.farmer] = 3 + farmerWave / 2;
            }
            else
            {
                // From the threshold on, farmerWave counts the waves past it. With difficulty 1,
                // wave 17 gives farmerWave 1 and 35 - 4 = 31 groups. A result of zero or less
                // leaves the count at zero, so farmers stop.
                farmerWave = wave - (uint)(18F - difficulty * 2F);
                // wave * 2 + 1 is unsigned and the subtracted term is int, so the subtraction
                // happens in long and can go negative instead of wrapping.
                long es = wave * 2 + 1 - ((int)farmerWave * 4); 
                if (es > 0)
                {
                    enemyGroupsToSpawn[(int)TextureID.farmer] = (uint)es;
                }
                // Group size at wave 17 is 3 + 0 - 2 = 1. At wave 20 it is 3 + 2 - 8 = -3, which
                // is not positive, so the size keeps the default of 1 set above.
                es = 3 + farmerWave / 2 - (long)farmerWave * 2;
                if (es > 0)
                {
                    enemyGroupsNumParticipators[(int)TextureID.farmer] = (uint)es;
                }
            }


            //bowman - the bad assistant
            if (wave < 21)
            {
                if (wave > 1)
                {
                    farmerWave = wave - 1;//fluff reuse
                    enemyGroupsToSpawn[(int)TextureID.bowman] = farmerWave * 2;
                    enemyGroupsNumParticipators[(int)TextureID.bowman] = 2 + farmerWave / 5;
                }
            }
            else
            {
                enemyGroupsToSpawn[(int)TextureID.bowman] = 40;
                enemyGroupsNumParticipators[(int)TextureID.bowman] = 7;
            }


            //knight - the bad boss
            if(wave > 3)
            {
                farmerWave = wave - 3;
                enemyGroupsToSpawn[(int)TextureID.knight] = (uint)(1 + farmerWave * 1.5F);
                enemyGroupsNumParticipators[(int)TextureID.knight] = 1 + farmerWave / 3;
                enemyGroupsToSpawn[(int)TextureID.cow] = (uint)(1 + farmerWave * 0.8F);
            }


            //bomb man - the good thief
            if (wave > 5)
            {
                farmerWave = wave - 5;
                enemyGroupsToSpawn[(int)TextureID.bomb] = 1 + farmerWave / 2;
                enemyGroupsNumParticipators[(int)TextureID.bomb] = 1 + farmerWave / 5;
            }


            //evil hamburger - the heavy
            if (wave > 7)
            {
                farmerWave = wave - 6;
                enemyGroupsToSpawn[(int)TextureID.evilHamburger] = 1 + farmerWave / 2;
            }


            //gunman - buffed assistant
            if (wave > 6)
            {
                farmerWave = wave - 7;
                enemyGroupsToSpawn[(int)TextureID.gunman] = 1 + (uint)(farmerWave / 1.6F);
                enemyGroupsNumParticipators[(int)TextureID.gunman] = 1 + (uint)(farmerWave / 3F);
            }


            //snipar - the heavy hitter-ish
            if (wave > 8)
            {
                farmerWave = wave - 8;
                enemyGroupsToSpawn[(int)TextureID.snipar] = 1 + (uint)(farmerWave / 1.9F);
                enemyGroupsNumParticipators[(int)TextureID.snipar] = 1 + (uint)(farmerWave / 4.25F);
            }


            //cow - the boss
            if (wave > 10)
            {
                farmerWave = wave - 10;
                enemyGroupsNumParticipators[(int)TextureID.cow] = 1 + (farmerWave / 2);
                enemyGroupsToSpawn[(int)TextureID.cow] += (farmerWave / 3);
            }


            //missingno - the hacker
            if(wave > 16)
            {
                farmerWave = wave - 16;
                enemyGroupsToSpawn[(int)TextureID.missingNo] = 1 + (farmerWave / 6);
                enemyGroupsNumParticipators[(int)TextureID.missingNo] = 1 + (farmerWave / 12);
            }


            //mercy - the reality invader
            if (wave > 24)
            {
                farmerWave = wave - 20;
                enemyGroupsToSpawn[(int)TextureID.mercy] = 1 + (farmerWave / 7);
                enemyGroupsNumParticipators[(int)TextureID.mercy] = 1 + (farmerWave / 10);
            }

            
            // I guess we have enough different enemys to deal with...we can actually afford to trim the difficulty multiplier down to size
            for (i = 0; i < enemyGroupsToSpawn.Length; i++)
            {
                if (enemyGroupsToSpawn[i] != 0)
                {
                    enemyGroupsToSpawn[i] = (uint)(enemyGroupsToSpawn[i] * difficulty);
                    enemyGroupsNumParticipators[i] = (uint)(enemyGroupsNumParticipators[i] * difficulty);
                    // Float division, so a count truncated to zero gives infinity rather than an
                    // exception, and the spawner skips that type since its count is zero. Worked:
                    // 30000 / 13 is about 2308 ms between groups. Setting the accumulator equal to
                    // the gap makes the first group spawn on the first Update.
                    edSpawnTimes[i] = waveTime / enemyGroupsToSpawn[i];//spawn interval
                    enemysSpawnInterval[i] = edSpawnTimes[i];//also spawn interval
                }
            }


            //counting finished
        }

        /// <summary>
        /// Runs one frame. Input is handled first: F1, Enter between waves, then either the
        /// game-over fade and exit click or building placement, click attacks and removal. After
        /// that, enemies, enemy bullets, building bullets, shooting buildings, spawning and the
        /// short-lived effects are stepped. A game over raised mid-frame returns at once, skipping
        /// everything after it.
        /// </summary>
        public void Update(GameTime gt, Dimension2D mouse,bool leftMouseDown, bool rightMouseDown)
        {
            KeyboardState kss = Keyboard.GetState();

            // Every timer below advances by this frame's elapsed milliseconds.
            float msELT = (float)gt.ElapsedGameTime.TotalMilliseconds; 

            if(toggleUIKey.Pressed(kss.IsKeyDown(Keys.F1)))
            {
                showUI = !showUI;
            }
            // Between waves, Enter clears the achievement display and plans the next wave. Until
            // then the achievement system gets the mouse.
            if(nextWavePending)
            {
                if(nextWaveKey.Pressed(kss.IsKeyDown(Keys.Enter)))
                {
                    nextWavePending = false;
                    asys.Destroy();
                    NextWave();
                }
                else
                {
                    asys.Update(mouse, leftMouseDown);
                }
            }

            mousePos = mouse.ToVector2();
            // Once the game is over a new click exits the process; a button held from before
            // does not. Otherwise the colour of the game-over text swings between white and black.
            if (gameOver)
            {
                if (lmouse.Pressed(leftMouseDown))
                {
                    Environment.Exit(0);
                }
                // A fresh random speed each frame, from 0.1 to 1.0. At 16 ms a frame and factor
                // 0.5, the active channel moves 8 per frame.
                float fadeFactor = this.ran.Next(1, 11) / 10F;
                // Fading down empties red first, then blue, then green. Brightening fills red,
                // then green, then blue. Only when the last channel reaches its end does the
                // direction flip.
                if (changeGameOverColor)
                {
                    float n = gameOverColor.R - (msELT * fadeFactor);
                    if(n <= 0F)
                    {
                        gameOverColor.R = 0;
                        n = gameOverColor.B - (msELT * fadeFactor);
                        if (n <= 0F)
                        {
                            gameOverColor.B = 0;
                            n = gameOverColor.G - (msELT * fadeFactor);
                            if (n <= 0F)
                            {
                                gameOverColor.G = 0;
                                changeGameOverColor = false;
                            }
                            else
                            {
                                gameOverColor.G = (byte)n;
                            }
                        }
                        else
                        {
                            gameOverColor.B = (byte)n;
                        }
                    }
                    else
                    {
                        gameOverColor.R = (byte)n;
                    }
                }
                else
                {
                    float n = gameOverColor.R + (msELT * fadeFactor);
                    if (n >= 255F)
                    {
                        gameOverColor.R = 255;
                        n = gameOverColor.G + (msELT * fadeFactor);
                        if (n >= 255F)
                        {
                            gameOverColor.G = 255;
                            n = gameOverColor.B + (msELT * fadeFactor);
                            if (n >= 255F)
                            {
                                gameOverColor.B = 255;
                                changeGameOverColor = true;
                            }
                            else
                            {
                                gameOverColor.B = (byte)n;
                            }
                        }
                        else
                        {
                            gameOverColor.G = (byte)n;
                        }
                    }
                    else
                    {
                        gameOverColor.R = (byte)n;
                    }
                }
            }
            else
            {
                // With the UI shown, an open buy menu takes the mouse. Otherwise the building bar
                // is checked first, and the store button only when no bar entry was picked.
                if (showUI)
                {
                    if (bmenu.show)
                    {
                        bmenu.Update(mousePos, leftMouseDown, ref buildings,dev,ref money,ref clickOnEnemyDamage);
                    }
                    else
                    {
                        int k = buildingBar.Update(mousePos, leftMouseDown, dev);
                        if (k != -1)
                        {
                            bbSelectedID = k;
                        }
                        else if (buyStuff.Pressed(mousePos, leftMouseDown) == 2)
                        {
                            bmenu.show = true;
                        }
                    }
                }
                
                // Placement mode. The ghost's footprint is the texture size of the selected entry,
                // anchored at the mouse. The spot is valid only if money covers the cost and the
                // footprint overlaps no enemy and no building.
                if (bbSelectedID != -1)
                {
                    Dimension2D size = textures[buildingBar.buildings[bbSelectedID].id].ToDimension2D();
                    // Money is checked first, so the overlap scans are skipped when the player
                    // cannot pay.
                    bool colOk = money >= buildingBar.buildings[bbSelectedID].cost;
                    if (colOk)
                    {
                        for (int i = 0; i < enemys.Count; i++)
                        {
                            // Axis-aligned overlap between the enemy's rectangle and the footprint
                            // whose top-left is the mouse.
                            if (enemys[i].pos.X + enemys[i].width > mouse.X && enemys[i].pos.X < mouse.X + size.X && enemys[i].pos.Y + enemys[i].height > mouse.Y && enemys[i].pos.Y < mouse.Y + size.Y)
                            {
                                colOk = false;
                                break;
                            }
                        }
                        if (colOk)
                        {
                            for (int i = 0; i < buildings.Count; i++)
                            {
                                if (buildings[i].pos.X + buildings[i].width > mouse.X && buildings[i].pos.X < mouse.X + size.X && buildings[i].pos.Y + buildings[i].height > mouse.Y && buildings[i].pos.Y < mouse.Y + size.Y)
                                {
                                    colOk = false;
                                    break;
                                }
                            }
                        }
                    }
                    // The right button cancels the selection even over a valid spot.
                    if (rightMouseDown)
                    {
                        bbSelectedID = -1;
                    }
                    else if (colOk)
                    {
                        // Grey translucent tint for a valid spot; the else branch tints the ghost
                        // red.
                        buildingBuildColor = new Color(200, 200, 200, 200);
                        if (lmouse.Pressed(leftMouseDown))
                        {
                            Building b;
                            // Maps the entry's id to a building class. The fence entry builds a
                            // Rock, and any id not listed builds a Headquarter.
                            switch (buildingBar.buildings[bbSelectedID].id)
                            {
                                case (ushort)TextureID.mine:
                                    b = new Mine(size, mousePos);
                                    break;
                                case (ushort)TextureID.juice:
                                    b = new SatanJuice(size, mousePos);
                                    break;
                                case (ushort)TextureID.tower1:
                                    b = new UraniumShooter(size, mousePos);
                                    break;
                                case (ushort)TextureID.fence:
                                    b = new Rock(size, mousePos);
                                    break;
                                case (ushort)TextureID.tower2:
                                    b = new RadonShooter(size, mousePos);
                                    break;
                                case (ushort)TextureID.tower3:
                                    b = new PlutoniumShooter(size, mousePos);
                                    break;
                                default:
                                    b = new Headquarter(size, mousePos);
                                    break;
                            }
                            // colOk already required money to be at least the cost, so this
                            // unsigned subtraction cannot wrap.
                            money -= buildingBar.buildings[bbSelectedID].cost;
                            buildings.Add(b);
                        }
                    }
                    else
                    {
                        buildingBuildColor = new Color(200, 0, 0, 200);
                    }
                }
                else if (lmouse.Pressed(leftMouseDown))
                {
                    for (int i = 0; i < enemys.Count; i++)
                    {
                        if (enemys[i].pos.X + enemys[i].width > mouse.X && enemys[i].pos.X < mouse.X + 5 && enemys[i].pos.Y + enemys[i].height > mouse.Y && enemys[i].pos.Y < mouse.Y + 5)
                        {
                            if(enemys[i].Attack(clickOnEnemyDamage))
                            {
                                KillEnemy(i);
                            }
                            break;//heheheheheheheh...kill
                        }
                    }
                }

                // Shift with a right click removes the first building overlapping a 5 by 5 box at
                // the mouse. The scan starts at 1, so the headquarter cannot be removed. No money
                // is returned.
                if (rmouse.Pressed(rightMouseDown))
                {
                    if(kss.IsKeyDown(Keys.LeftShift) || kss.IsKeyDown(Keys.RightShift))
                    {
                        for (int i = 1; i < buildings.Count; i++)
                        {
                            if (buildings[i].pos.X + buildings[i].width > mouse.X && buildings[i].pos.X < mouse.X + 5 && buildings[i].pos.Y + buildings[i].height > mouse.Y && buildings[i].pos.Y < mouse.Y + 5)
                            {
                                //no back support - ONLY GO FORWARD
                                buildings.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }
            }

            // Each enemy falls into one of four cases: attacking in melee (no bullet texture),
            // attacking at range, walking in melee, or walking at range. Whenever KillEnemy
            // removes entry i, the index is stepped back so the next enemy is not skipped.
            for (int i = 0; i < enemys.Count; i++)
            {
                if (enemys[i].isAttacking)
                {
                    if (enemys[i].BulletTextureID == null)
                    {
                        enemys[i].Update(msELT);
                        bool lostTarget = false;
                        // target is a stored list index. Removals can leave it past the end, which
                        // counts as a lost target. Otherwise the enemy must still touch the
                        // building's left edge exactly, as HandleWalkingToB placed it, and overlap
                        // it vertically.
                        if(enemys[i].target >= buildings.Count)
                        {
                            lostTarget = true;
                        }
                        else if (enemys[i].pos.X + enemys[i].width == buildings[enemys[i].target].pos.X && enemys[i].pos.Y + enemys[i].height > buildings[enemys[i].target].pos.Y && enemys[i].pos.Y < buildings[enemys[i].target].pos.Y + buildings[enemys[i].target].height)
                        {
                            // Attacks once lastAttackTime reaches the interval. Subtracting the
                            // interval instead of zeroing keeps any surplus time for the next
                            // attack.
                            if (enemys[i].lastAttackTime >= enemys[i].AttackInterval)
                            {
                                enemys[i].lastAttackTime -= enemys[i].AttackInterval;
                                Building b = buildings[enemys[i].target];
                                Enemy e = enemys[i];
                                int targetIndex = e.target;
                                // True means the building was destroyed, the enemy died, or both.
                                // False means both survive and the enemy copy is written back.
                                if (AttackBuilding(ref e, ref b))
                                {
                                    if(b == null)
                                    {
                                        // Losing index 0 ends the game. The return stops this
                                        // frame's processing right away.
                                        if(targetIndex == 0)
                                        {
                                            GameOver();
                                            return;
                                        }
                                        buildings.RemoveAt(targetIndex);
                                    }
                                    else
                                    {
                                        buildings[targetIndex] = b;
                                        if (targetIndex == 0)
                                            Headquarter_OnHealthChange();
                                    }
                                    // The enemy is removed only after the building is handled, and
                                    // the index is stepped back to stay on the next enemy.
                                    if (e == null)
                                    {
                                        KillEnemy(i);
                                        i--;
                                    }
                                    // Skips the lost-target reset below, because AttackBuilding
                                    // has already set the enemy's state for these outcomes.
                                    continue;
                                }
                                else
                                {
                                    enemys[i] = e;
                                    if (targetIndex == 0)
                                        Headquarter_OnHealthChange();
                                }
                            }
                        }
                        else
                            lostTarget = true;
                        // A melee enemy that lost contact walks again with its timer full, so it
                        // strikes at once on its next contact.
                        if (lostTarget)
                        {
                            enemys[i].isAttacking = false;
                            enemys[i].lastAttackTime = enemys[i].AttackInterval;
                        }
                    }
                    else
                    {
                        // Ranged attacker. The building must be visible, at or right of the
                        // enemy's x, and its left edge within BulletRange.X of it.
                        Enemy e = enemys[i];
                        e.Update(msELT);
                        bool lostTarget = false;
                        if (e.target >= buildings.Count)
                        {
                            lostTarget = true;
                        }
                        else if ((int)e.pos.X + e.BulletRange.X >= (int)buildings[e.target].pos.X && e.pos.X <= buildings[e.target].pos.X && !buildings[e.target].Invisible)
                        {
                            if (e.lastAttackTime >= e.AttackInterval)
                            {
                                e.lastAttackTime -= e.AttackInterval;
                                enemys[i].lastAttackTime = e.lastAttackTime;
                                // Lets an animated enemy show its attack frame.
                                if (e is AnimatedEnemy)
                                    ((AnimatedEnemy)e).justAttacked = true;
                                Building b = buildings[e.target];

                                // Shots leave from a quarter of the enemy's height down.
                                int shotY = (int)(e.pos.Y + e.height / 4);
                                int spreadMin = 0, spreadMax = 0;

                                // spreadMin and spreadMax are the bounds of the random vertical
                                // spread added to the aim point, so that shots land on the
                                // building. Above the building the spread is pushed downward, below
                                // it upward, level with it the spread is centred.
                                if (shotY < b.pos.Y)
                                {
                                    // Worked: shot at y 100, building top at 120, height 50, range
                                    // 40. The spread becomes 21 to 41, and since Random.Next
                                    // excludes the upper bound, the aim lands at y 121 to 140.
                                    spreadMin = (int)b.pos.Y - shotY + 1;
                                    spreadMax = e.BulletRange.Y + 1;
                                }
                                else if (shotY > b.pos.Y + b.height)
                                {
                                    // Worked: shot at y 200, building bottom at 170, range 40. The
                                    // spread becomes -40 to -30, so the aim lands at y 160 to 169.
                                    spreadMax = -(shotY - ((int)b.pos.Y + b.height));
                                    spreadMin = -e.BulletRange.Y;
                                }
                                else
                                {
                                    spreadMin = -e.BulletRange.Y / 2;
                                    spreadMax = (e.BulletRange.Y / 2) + 1;
                                }

                                // A building too far above or below for the vertical range gives a
                                // minimum above the maximum. Random.Next would throw
                                // ArgumentOutOfRangeException on that, so the target is dropped
                                // instead.
                                if (spreadMin > spreadMax)
                                {
                                    lostTarget = true;
                                }
                                else
                                {
                                    // The bullet leaves from the enemy's right edge, aimed at a
                                    // random x in the right quarter of the building and at the
                                    // spread-adjusted height.
                                    bBullets.Add(new Bullet(e.BulletTextureID.Value, new Vector2(e.pos.X + e.width, shotY), new Vector2(b.pos.X + ran.Next(b.width / 4 * 3, b.width + 1), shotY + ran.Next(spreadMin, spreadMax)), (float)e.BulletSpeed, e.Damage));
                                    if (e.AttackSoundEffect != null)
                                    {
                                        Sound.PlayRandom(e.AttackSoundEffect);
                                    }
                                }
                            }
                        }
                        else
                            lostTarget = true;
                        // A ranged enemy that loses its target first looks for another. Only if
                        // none is in reach does it walk again, with its timer at zero so it waits
                        // a full interval before the next shot.
                        if (lostTarget)
                        {
                            if (!FindTarget(ref e))
                            {
                                e.isAttacking = false;
                                e.lastAttackTime = 0;
                            }
                        }
                        enemys[i] = e;
                    }
                }
                else
                {
                    // A walking melee enemy moves, then the buildings are checked in list order.
                    // The first one it overlaps is handled and the scan ends.
                    if (enemys[i].BulletTextureID == null)
                    {
                        enemys[i].Update(msELT);
                        Enemy e = enemys[i];
                        for (int o = 0; o < buildings.Count; o++)
                        {
                            Building b = buildings[o];
                            if (HandleWalkingToB(ref e, ref b))
                            {
                                // A building destroyed on contact is removed, unless it is the
                                // headquarter, which ends the game instead.
                                if (b == null)
                                {
                                    if(o == 0)
                                    {
                                        GameOver();
                                        return;
                                    }
                                    buildings.RemoveAt(o);
                                }
                                if (e == null)
                                {
                                    KillEnemy(i);
                                    i--;
                                    break;//you should be so sorry, enemy
                                }
                                // The contacted building's index becomes the target for the
                                // attacking case above.
                                e.target = o;
                                enemys[i] = e;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A walking ranged enemy first meets any invisible building it overlaps,
                        // which may kill it. If it survives and a visible building is in reach, it
                        // starts attacking.
                        Enemy e = enemys[i];
                        e.Update(msELT);
                        if (HandleInvisibleBuildingWalkingRangeEnemys(ref e))
                        {
                            KillEnemy(i);
                            i--;
                        }
                        else if(FindTarget(ref e))
                        {
                            e.isAttacking = true;
                        }
                    }
                }
            }

            // Enemy shots. They are discarded 32 pixels past the right, bottom or top of the
            // screen; otherwise the first visible building overlapping the bullet's 4 by 2 box
            // takes the hit.
            for (int i = 0; i < bBullets.Count; i++)
            {
                bBullets[i].Update(msELT);
                if (bBullets[i].pos.X - 32 > Main.ScreenWidth || bBullets[i].pos.Y - 32 > Main.ScreenHeight || bBullets[i].pos.Y + 32 < 0)
                {
                    bBullets.RemoveAt(i);
                    i--;
                }
                else
                {
                    for (int o = 0; o < buildings.Count; o++)
                    {
                        if(!buildings[o].Invisible)
                        {
                            if (bBullets[i].pos.X + 4 > buildings[o].pos.X && bBullets[i].pos.X < buildings[o].pos.X + buildings[o].width && bBullets[i].pos.Y + 2 > buildings[o].pos.Y && bBullets[i].pos.Y < buildings[o].pos.Y + buildings[o].height)
                            {
                                Building b = buildings[o];
                                // True means the building's health ran out. At index 0 that ends
                                // the game; elsewhere the building is removed.
                                if (bBullets[i].AttackBuilding(ref b))
                                {
                                    if (o == 0)
                                    {
                                        GameOver();
                                        return;
                                    }
                                    buildings.RemoveAt(o);
                                }
                                else
                                {
                                    buildings[o] = b;
                                }
                                // A hit on the headquarter that did not destroy it refreshes the
                                // health bar and the buy menu.
                                if (o == 0)
                                    Headquarter_OnHealthChange();
                                bBullets.RemoveAt(i);
                                i--;
                                break;
                            }
                        }
                    }
                }
            }

            // Shots from buildings. They are discarded 32 pixels past the left, top or bottom of
            // the screen; otherwise the first overlapping enemy takes the hit, and a kill pays out
            // through KillEnemy.
            for (int i = 0; i < eBullets.Count; i++)
            {
                eBullets[i].Update(msELT);
                if (eBullets[i].pos.X + 32 < 0 || eBullets[i].pos.Y + 32 < 0 || eBullets[i].pos.Y - 32 > Main.ScreenHeight)
                {
                    eBullets.RemoveAt(i);
                    i--;
                }
                else
                {
                    for (int o = 0; o < enemys.Count; o++)
                    {
                        if (eBullets[i].pos.X + 4 > enemys[o].pos.X && eBullets[i].pos.X < enemys[o].pos.X + enemys[o].width && eBullets[i].pos.Y + 2 > enemys[o].pos.Y && eBullets[i].pos.Y < enemys[o].pos.Y + enemys[o].height)
                        {
                            Enemy e = enemys[o];
                            if (eBullets[i].AttackEnemy(ref e))
                            {
                                KillEnemy(o);
                            }
                            else
                            {
                                enemys[o] = e;
                            }
                            eBullets.RemoveAt(i);
                            i--;
                            break;
                        }
                    }
                }
            }

            // Shooting buildings receive the enemy list and the bullet list they add to. They stay
            // idle while the game waits for the next wave.
            for (int i = 0; i < buildings.Count; i++)
            {
                if (buildings[i] is ShootingBuilding && !nextWavePending)
                {
                    ((ShootingBuilding)buildings[i]).Update(msELT, ref enemys, ref eBullets);
                }
            }

            // Spawning stops once every type's groups are used up.
            if (!gotoNextWave)
            {
                bool groupsLeft = false;
                for (int i = 0; i < enemysSpawnInterval.Length; i++)
                {
                    // Types with no interval or no groups left are skipped, so groupsLeft stays
                    // false only once every type is spent.
                    if (edSpawnTimes[i] != 0 && enemyGroupsToSpawn[i] != 0)
                    {
                        groupsLeft = true;
                        enemysSpawnInterval[i] += msELT;
                        // Due: the accumulator gives back one gap and a whole group is placed
                        // around one random row.
                        if (enemysSpawnInterval[i] >= edSpawnTimes[i])
                        {
                            enemysSpawnInterval[i] -= edSpawnTimes[i];
                            enemyGroupsToSpawn[i]--;
                            // Spawn size comes from the type's texture.
                            Dimension2D size = new Dimension2D(textures[i].Width, textures[i].Height);
                            // Worked for a 32-pixel-tall sprite: the row falls between 16 and
                            // ScreenHeight - 48 inclusive, leaving room for the half-height jitter
                            // below.
                            int groupY = ran.Next(size.Y / 2, Main.ScreenHeight - size.Y - (size.Y / 2) + 1);
                            for (long o = 0; o < enemyGroupsNumParticipators[i]; o++)
                            {
                                // Members start off-screen to the left. For a 32-pixel-wide sprite
                                // in a group of 3, x is -64 plus 0 to 32 minus 0 to 5, so -69 to
                                // -32. y varies by up to half a sprite height around the row.
                                Vector2 pos = new Vector2((-size.X << 1) + ran.Next(size.X + 1) - ran.Next((int)enemyGroupsNumParticipators[i] << 1), groupY + ran.Next((-size.Y / 2), (size.Y / 2) + 1));
                                switch (i)
                                {
                                    case (int)TextureID.bowman:
                                        enemys.Add(new Bowman(size, pos));
                                        break;
                                    case (int)TextureID.knight:
                                        enemys.Add(new Knight(size, pos));
                                        break;
                                    case (int)TextureID.evilHamburger:
                                        enemys.Add(new EvilHamburger(size, pos));
                                        break;
                                    case (int)TextureID.missingNo:
                                        enemys.Add(new Missingno(size, pos));
                                        break;
                                    case (int)TextureID.bomb:
                                        enemys.Add(new BombMan(size, pos));
                                        break;
                                    case (int)TextureID.mercy:
                                        enemys.Add(new Mercy(size, pos));
                                        break;
                                    case (int)TextureID.cow:
                                        enemys.Add(new AlienCow(size, pos));
                                        break;
                                    case (int)TextureID.gunman:
                                        enemys.Add(new EnemyGunMan(size, pos));
                                        break;
                                    case (int)TextureID.snipar:
                                        enemys.Add(new Snipar(size, pos));
                                        break;
                                    // Any index not listed spawns a Farmer.
                                    default://TextureID.farmer
                                        enemys.Add(new Farmer(size, pos));
                                        break;
                                }
                            }
                        }
                    }
                }
                if (!groupsLeft)
                {
                    gotoNextWave = true;
                }
            }
            // The wave ends once all groups have spawned and no enemy is left. The flag check
            // makes the achievement update happen once per wave.
            if (gotoNextWave && enemys.Count == 0 && !nextWavePending)
            {
                nextWavePending = true;
                asys.UpdateAchievement(wave, dev);
            }

            // Effects remove themselves when their Update reports true; stepping the index back
            // keeps the loop aligned.
            for (int i = 0; i < deathShadows.Count; i++)
            {
                if(deathShadows[i].Update(msELT))
                {
                    deathShadows.RemoveAt(i);
                    i--;
                }
            }

            for (int i = 0; i < balloons.Count; i++)
            {
                if(balloons[i].Update(msELT))
                {
                    balloons.RemoveAt(i);
                    i--;
                }
            }
        }
        

        /// <summary>
        /// Puts a zero-size Mine far off-screen at index 0. This keeps the list's indices in place
        /// while nothing can collide with that slot. It also places the game-over picture and
        /// prompt, sets the flag and plays the game-over sound.
        /// </summary>
        private void GameOver()//:'(
        {
            buildings[0] = new Mine(new Dimension2D(0,0),new Vector2(float.MinValue, float.MinValue));
            // The picture is drawn at scale 4, so subtracting twice its width centres it on x 400.
            // The prompt sits 20 pixels below the scaled picture.
            gameOverPos = new Vector2(400 - (gameOverTex.Width * 2), 90);
            gameOverTextPos = new Vector2(340, gameOverPos.Y + (gameOverTex.Height * 4) + 20F);
            gameOver = true;
            Sound.Play("gameover");
        }
        /// <summary>
        /// Removes enemy n, leaving a death shadow and paying its reward. Callers iterating the
        /// enemy list must step their index back.
        /// </summary>
        private void KillEnemy(int n)
        {
            Enemy e = enemys[n];
            if (e is AnimatedEnemy)
            {
                // For an animated enemy the whole texture is copied from the GPU and the current
                // animation frame is cut from it. Other enemies use their full texture.
                Color[] texCol = new Color[textures[e.ID].Width * textures[e.ID].Height];
                textures[e.ID].GetData<Color>(texCol);
                deathShadows.Add(new DeathShadow(e.pos, texCol.GetPieceOf(textures[e.ID].Width, ((AnimatedEnemy)e).GetAnimationRectangle()), e.width, e.height, textures[e.ID].GraphicsDevice));
            }
            else
            {
                deathShadows.Add(new DeathShadow(enemys[n].pos, textures[enemys[n].ID]));
            }
            // Truncated after the multiplier, so a 7-money enemy at 1.5 pays 10. The local shadows
            // the field, hence this.money below.
            uint money = (uint)(e.Money * MoneyMultiplier);
            if(showUI)
            {
                // The floating amount shows only while the UI is visible, but the money is paid
                // either way.
                balloons.Add(new TextBalloon(money, new Vector2(e.pos.X, e.pos.Y - 6)));
            }
            this.money += money;
            enemys.RemoveAt(n);
        }

        /// <summary>
        /// Picks the first visible building, in list order, that lies to the enemy's right within
        /// BulletRange.X and that the shot height can reach within BulletRange.Y above or below.
        /// Its index is stored as the target.
        /// </summary>
        private bool FindTarget(ref Enemy e)
        {
            for (int o = 0; o < buildings.Count; o++)
            {
                if (!buildings[o].Invisible && e.pos.X + e.BulletRange.X > buildings[o].pos.X && e.pos.X < buildings[o].pos.X)
                {
                    int shotY = (int)(e.pos.Y + e.height / 4);
                    // Worked: shot at y 100, building top at 130, range 40. The shot is above the
                    // top but 140 - 130 > 0, so this test passes.
                    if (shotY >= buildings[o].pos.Y || (shotY + e.BulletRange.Y - buildings[o].pos.Y > 0))
                    {
                        if (shotY <= buildings[o].pos.Y + buildings[o].height || (shotY - e.BulletRange.Y < (buildings[o].pos.Y + buildings[o].height)))
                        {
                            e.target = o;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Lets invisible buildings act on an enemy that overlaps them. True means the enemy was
        /// killed; the caller still removes it through KillEnemy, so its reward is paid.
        /// </summary>
        private bool HandleInvisibleBuildingWalkingRangeEnemys(ref Enemy e)
        {
            for (int i = 0; i < buildings.Count; i++)
            {
                if (buildings[i].Invisible)
                {
                    Building b = buildings[i];
                    if (e.pos.X + e.width > b.pos.X && e.pos.X < b.pos.X + b.width && e.pos.Y + e.height > b.pos.Y && e.pos.Y < b.pos.Y + b.height)
                    {
                        switch(b.OnEnemyEncounter(ref e))
                        {
                            case BuildingAction.KillEnemy:
                                e = null;
                                return true;
                            // The building is removed and the scan continues, stepping back so the
                            // next building is not skipped.
                            case BuildingAction.SelfDestruct:
                                b = null;
                                buildings.RemoveAt(i);
                                i--;
                                break;
                            case BuildingAction.BothSelfDestructAndKillEnemy:
                                e = null;
                                b = null;
                                buildings.RemoveAt(i);
                                return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Turns the enemy's attack result into list changes for the caller: a null building means
        /// it was destroyed, a null enemy means it died. After destroying a building, a surviving
        /// enemy walks again with its timer full.
        /// </summary>
        private static bool AttackBuilding(ref Enemy e, ref Building b)
        {
            switch (e.AttackBuilding(ref b))
            {
                case EnemyAction.DestroyBuilding:
                    b = null;
                    e.isAttacking = false;
                    e.lastAttackTime = e.AttackInterval;
                    return true;
                case EnemyAction.Suicide:
                     e = null;
                     return true;
                case EnemyAction.BothSuicideAndDestroyBuilding:
                    b = null;
                    e = null;
                    return true;
                default:
                    break;
            }

            return false;
        }
        /// <summary>
        /// True on any overlap, even when the encounter changes nothing, so the caller stops at the
        /// first overlapped building. A visible building stops the enemy flush against its left
        /// edge and switches it to attacking; an invisible one lets it pass.
        /// </summary>
        private static bool HandleWalkingToB(ref Enemy e, ref Building b)
        {
            if (e.pos.Y + e.height > b.pos.Y && e.pos.Y < b.pos.Y + b.height && e.pos.X + e.width > b.pos.X && e.pos.X < b.pos.X + b.width)
            {
                if (!b.Invisible)
                {
                    e.isAttacking = true;
                    e.pos.X = b.pos.X - e.width;
                }
                switch (b.OnEnemyEncounter(ref e))
                {
                    case BuildingAction.KillEnemy:
                        e = null;
                        break;
                    case BuildingAction.SelfDestruct:
                        b = null;
                        break;
                    case BuildingAction.BothSelfDestructAndKillEnemy:
                        e = null;
                        b = null;
                        break;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Draws buildings, death shadows and enemies, then both bullet lists, balloons, the money
        /// and wave counters, and finally either the game-over screen or the in-game interface.
        /// </summary>
        public void Draw(SpriteBatch sb, SpriteFont font, SpriteFont mf)
        {
            if (gameOver)
            {
                for (int i = 0; i < buildings.Count; i++)
                {
                    buildings[i].Draw(textures[buildings[i].ID], sb);
                }
                for (int i = 0; i < deathShadows.Count; i++)
                {
                    deathShadows[i].Draw(sb);
                }
                for (int i = 0; i < enemys.Count; i++)
                {
                    enemys[i].Draw(textures[enemys[i].ID], sb);
                }
            }
            else
            {
                // While playing, index 0 is skipped and the headquarter texture is drawn
                // separately at double size at hqDrawPos.
                for (int i = 1; i < buildings.Count; i++)
                {
                    buildings[i].Draw(textures[buildings[i].ID], sb);
                }
                for (int i = 0; i < deathShadows.Count; i++)
                {
                    deathShadows[i].Draw(sb);
                }
                for (int i = 0; i < enemys.Count; i++)
                {
                    enemys[i].Draw(textures[enemys[i].ID], sb);
                }
                sb.Draw(textures[(int)TextureID.hq], hqDrawPos, null, Color.White, 0F, Vector2.Zero, 2F, SpriteEffects.None, 0F);
            }
            for (int i = 0; i < bBullets.Count; i++)
            {
                bBullets[i].Draw(textures[bBullets[i].texID], sb);
            }
            for (int i = 0; i < eBullets.Count; i++)
            {
                eBullets[i].Draw(textures[eBullets[i].texID], sb);
            }
            for (int i = 0; i < balloons.Count; i++)
            {
                balloons[i].Draw(sb, mf);
            }
            
            
            if (showUI)
            {
                sb.DrawString(font, "Money: " + money, new Vector2(20, 20), Color.Red);
                sb.DrawString(font, "Wave:  " + wave, new Vector2(20, 45), Color.Red);
            }
            if (gameOver)
            {
                sb.Draw(gameOverTex, gameOverPos, null, gameOverColor, 0F, Vector2.Zero, 4F, SpriteEffects.None, 0F);
                sb.DrawString(mf, "Click to continue", gameOverTextPos,gameOverColor.InvertedColor());
            }
            else
            {
                // The ghost of the building being placed, tinted by the validity check in Update.
                if(bbSelectedID != -1)
                {
                    sb.Draw(textures[buildingBar.buildings[bbSelectedID].id], mousePos, buildingBuildColor);
                }
                if (nextWavePending)
                {
                    // Shown between waves; wave still holds the finished wave here, hence the + 1.
                    sb.DrawString(font,"Press enter to goto wave "+(wave+1)+"!", new Vector2(20, 80), gameOverColor);
                }
                if (showUI)
                {
                    hqHealth.Draw(sb);
                    if (bmenu.show)
                    {
                        bmenu.Draw(sb, font);
                    }
                    else
                    {
                        DrawBuildingBar(sb, font);
                        buyStuff.Draw(sb, font);
                    }
                }
                asys.Draw(sb, font);
            }
        }
        /// <summary>
        /// Draws each bar entry's icon at its button's position between the bar's begin and end
        /// calls.
        /// </summary>
        private void DrawBuildingBar(SpriteBatch sb, SpriteFont font)
        {
            buildingBar.BeginDraw(sb);
            for (int i = 0; i < buildingBar.buildings.Length; i++)
            {
                sb.Draw(textures[buildingBar.buildings[i].texID],buildingBar.buildings[i].button.Position, Color.White);
            }
            buildingBar.EndDraw(sb, font);
        }
        #region events
        /// <summary>
        /// Resizes the health bar to the headquarter's maximum, then refreshes the current value.
        /// Both handlers cast index 0, so they rely on the headquarter being there.
        /// </summary>
        private void Headquarter_OnMaxHealthChange()
        {
            Headquarter hq = (Headquarter)buildings[0];
            hqHealth.Set(dev, 510, 20, (uint)hq.MaxHealth, new Dimension2D(180,18));
            Headquarter_OnHealthChange();
        }
        /// <summary>
        /// Pushes the headquarter's current health to the on-screen bar and to the buy menu.
        /// </summary>
        private void Headquarter_OnHealthChange()
        {
            Headquarter hq = (Headquarter)buildings[0];
            float health = hq.health;
            hqHealth.Update(health);
            bmenu.HealthChanged(health);
        }
        #endregion events
    }
}
