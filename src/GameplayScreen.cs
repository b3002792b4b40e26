#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Devices;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework.Input.Touch;
#endregion

using System.IO.IsolatedStorage;
using System.IO;
namespace BelteRo
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>

    // 游戏场景抽象
    class GameplayScreen : GameScreen
    {
        #region Fields

        const int EGG_GAME_SCREEN_WIDTH    = 8;
        const int EGG_GAME_SCREEN_HEIGHT    = 12;
        const int EGG_JIAN_WIDTH    = 56;
        const int EGG_JIAN_HEIGHT    = 56;
        const float m_fScreenHeight = 800.0f;
        const float m_fScreenWidth = 480.0f;

        ParticleSystem particles;
        SpriteFont scoreFont;
        SpriteFont menuFont;

        // 字体
        SpriteFont chinaFont14;

        // 游戏背景
        Texture2D game_back;

        // 游戏贴图
        Texture2D[] game_diamond;
        Texture2D[] game_bomb;

        // 游戏贴玛
        Texture2D[] game_number;

        // 游戏场景中方块的之状态
        public enum EGG_TYPE
        {
            EGG_TYPE_NONE,
            EGG_TYPE_NORMAL,
            EGG_TYPE_CLOCK,
            EGG_TYPE_CRACK,
            EGG_TYPE_INCUBATION,
            EGG_TYPE_CHICKEN,
            EGG_TYPE_TURN,
            EGG_TYPE_DISAPPEAR,
            EGG_TYPE_ADD
        };

        // 游戏场景中方块信息
        public struct EggStruct
        {
            public int m_nX;
            public int m_nY;

            public EGG_TYPE m_nCurrType;
            public uint m_dwColor;
            public uint m_dwTime;

            // 转动时有效
            public int m_nPara1;
            public int m_nPara2;

            private EggStruct(int n)
            {
                m_nX = 0;
                m_nY = 0;
                m_nCurrType = EGG_TYPE.EGG_TYPE_NONE;
                m_dwColor = 0;
                m_dwTime = 0;
                m_nPara1 = 0;
                m_nPara2 = 0;
            }
        };

        // 中心点信息
        public struct CenterPosStruct
        {
            public bool m_bValid;

            public int m_nX;
            public int m_nY;

            public int[] m_nEggX;
            public int[] m_nEggY;

            public void Init()
            {
                m_bValid = false;

                m_nX = 0;
                m_nY = 0;

                m_nEggX = new int[3];
                m_nEggY = new int[3];
            }
        };

        // 中心点记数的数组  
        // 中心点的坐标暂时未用到  用到几个用几个
        // 4 * 9 * 2 + 24
        CenterPosStruct[] g_nCenterPos;

        // 鸡蛋数组
        EggStruct[,] g_nEggArray;
        
        // 方块的基点设置
        int g_nBaseX;
        int g_nBaseY;

        // 游戏难度
        int g_nHard;

        // 补充空白的蛋之后需要再进行一次判断
        bool g_bDealAfterNullAdd;

        // 游戏中的得分
        uint g_dwGamePoint;
        uint g_nComboCount;
        uint g_nMaxComboCount;

        // 显示连击数
        public struct ShowComboStruct
        {
            public bool m_bValid;
            public int m_nCombo;
            public uint m_dwShowTime;

            private ShowComboStruct(int n)
            {
                m_bValid = false;
                m_nCombo = 0;
                m_dwShowTime = 0;
            }
        }

        ShowComboStruct g_ComboStruct;

        // 随机数--生成
        System.Random random;

        // 音乐
        SoundEffect backSound;
        SoundEffect alienDied;
        SoundEffect playerFired;
        SoundEffect playerDied;

        AccelerometerReadingEventArgs accelState = null;
        TouchCollection touchState;
        Accelerometer Accelerometer = null;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
#if !XBOX
            Accelerometer = new Accelerometer();
            if (Accelerometer.State == SensorState.Ready)
            {
                Accelerometer.ReadingChanged += (s, e) => { accelState = e; };
                Accelerometer.Start();
            }
#endif

            game_diamond    = new Texture2D[6];
            game_bomb       = new Texture2D[10];
            game_number     = new Texture2D[10];

            g_nEggArray = new EggStruct[EGG_GAME_SCREEN_HEIGHT, EGG_GAME_SCREEN_WIDTH];
            g_nCenterPos = new CenterPosStruct[192];
            for (int i = 0; i < 192; i++)
            {
                g_nCenterPos[i].Init();
            }

            random = new Random();
            Init(40, 120, 4);
        }
        


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            scoreFont = ScreenManager.Game.Content.Load<SpriteFont>("ScoreFont");
            menuFont = ScreenManager.Game.Content.Load<SpriteFont>("MenuFont");
            chinaFont14 = ScreenManager.Game.Content.Load<SpriteFont>("YaheiFont");

            // 游戏背景
            game_back = ScreenManager.Game.Content.Load<Texture2D>("game_back");

            // 游戏中的方块贴图
            game_diamond[0] = ScreenManager.Game.Content.Load<Texture2D>(@"diamond\diamond_1");
            game_diamond[1] = ScreenManager.Game.Content.Load<Texture2D>(@"diamond\diamond_2");
            game_diamond[2] = ScreenManager.Game.Content.Load<Texture2D>(@"diamond\diamond_3");
            game_diamond[3] = ScreenManager.Game.Content.Load<Texture2D>(@"diamond\diamond_4");
            game_diamond[4] = ScreenManager.Game.Content.Load<Texture2D>(@"diamond\diamond_5");
            game_diamond[5] = ScreenManager.Game.Content.Load<Texture2D>(@"diamond\diamond_6");

            // 方块消除后爆炸贴图
            game_bomb[0] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10809_1");
            game_bomb[1] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10810_1");
            game_bomb[2] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10811_1");
            game_bomb[3] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10812_1");
            game_bomb[4] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10813_1");
            game_bomb[5] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10814_1");
            game_bomb[6] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10815_1");
            game_bomb[7] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10816_1");
            game_bomb[8] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10817_1");
            game_bomb[9] = ScreenManager.Game.Content.Load<Texture2D>(@"bomb\10818_1");

            // 数字
            game_number[0] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10440_1");
            game_number[1] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10441_1");
            game_number[2] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10442_1");
            game_number[3] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10443_1");
            game_number[4] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10444_1");
            game_number[5] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10445_1");
            game_number[6] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10446_1");
            game_number[7] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10447_1");
            game_number[8] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10448_1");
            game_number[9] = ScreenManager.Game.Content.Load<Texture2D>(@"number\10449_1");

            // Create our particle system and hook it into the ScreenManager's
            // collection of DrawableGameComponents.
            particles = new ParticleSystem(ScreenManager.Game.Content,
                ScreenManager.SpriteBatch);

            base.LoadContent();

            // Read the game data
            LoadGameData();
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            particles = null;

#if !XBOX
            Accelerometer.Stop();
#endif

            base.UnloadContent();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        /// <param name="otherScreenHasFocus">other screen</param>
        /// <see cref="Microsoft.Xna.Framework.GameTime"/>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        /// <see cref="Microsoft.Xna.Framework.GameTime"/>
        public override void Draw(GameTime gameTime)
        {
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            ScreenManager.SpriteBatch.Begin();

            ScreenManager.SpriteBatch.Draw(game_back, new Vector2(0, 0), new Color(255, 255, 255, (int)TransitionAlpha));


#region 方块
            // 绘制方块
            bool bSoundBombFlag = false;

            // 绘制转动效果
            for (int i = 0; i < EGG_GAME_SCREEN_HEIGHT; i++)
            {
                for (int j = 0; j < EGG_GAME_SCREEN_WIDTH; j++)
                {
                    if (g_nEggArray[i, j].m_nCurrType != EGG_TYPE.EGG_TYPE_NONE)
                    {
                        if (g_nEggArray[i, j].m_nCurrType == EGG_TYPE.EGG_TYPE_TURN)
                        {
                            ScreenManager.SpriteBatch.Draw(game_diamond[g_nEggArray[i, j].m_dwColor - 1],
                                                            new Vector2(g_nCenterPos[g_nEggArray[i, j].m_nPara1].m_nX, g_nCenterPos[g_nEggArray[i, j].m_nPara1].m_nY),
                                                            null,
                                                            new Color(255, 255, 255, 255),
                                                            (float)(g_nEggArray[i, j].m_nPara2 * Math.PI / 180),
                                                            new Vector2(g_nCenterPos[g_nEggArray[i, j].m_nPara1].m_nX - g_nEggArray[i, j].m_nX + EGG_JIAN_WIDTH/2, g_nCenterPos[g_nEggArray[i, j].m_nPara1].m_nY - g_nEggArray[i, j].m_nY + EGG_JIAN_HEIGHT/2),
                                                            1.0f,
                                                            new SpriteEffects(),
                                                            0);

                            // 旋转的相关参数
                            g_nEggArray[i, j].m_nPara2 += 10;

                            if (g_nEggArray[i, j].m_nPara2 == 120)
                            {
                                 bSoundBombFlag = true;
                            }
                            else if (g_nEggArray[i, j].m_nPara2 == 240)
                            {
                                 bSoundBombFlag = true;
                            }
                            else if (g_nEggArray[i, j].m_nPara2 >= 360)
                            {
                                g_nEggArray[i, j].m_nCurrType = EGG_TYPE.EGG_TYPE_NORMAL;
                                g_nEggArray[i, j].m_nPara1 = 0;
                                g_nEggArray[i, j].m_nPara2 = 0;
                            }
                        }
                        else if (g_nEggArray[i, j].m_nCurrType == EGG_TYPE.EGG_TYPE_NORMAL)
                        {
                            ScreenManager.SpriteBatch.Draw(game_diamond[g_nEggArray[i, j].m_dwColor - 1], new Vector2(g_nEggArray[i, j].m_nX - EGG_JIAN_WIDTH / 2, g_nEggArray[i, j].m_nY - EGG_JIAN_HEIGHT / 2), new Color(255, 255, 255, 255));
                        }
                        else if (g_nEggArray[i, j].m_nCurrType == EGG_TYPE.EGG_TYPE_DISAPPEAR)
                        {
                            ScreenManager.SpriteBatch.Draw(game_diamond[g_nEggArray[i, j].m_dwColor - 1], new Vector2(g_nEggArray[i, j].m_nX - EGG_JIAN_WIDTH / 2, g_nEggArray[i, j].m_nY - EGG_JIAN_HEIGHT / 2), new Color(255, 255, 255, 255));
                            ScreenManager.SpriteBatch.Draw(game_bomb[g_nEggArray[i, j].m_dwTime], new Vector2(g_nEggArray[i, j].m_nX - game_bomb[g_nEggArray[i, j].m_dwTime].Width / 2, g_nEggArray[i, j].m_nY - game_bomb[g_nEggArray[i, j].m_dwTime].Height / 2), new Color(255, 255, 255, 255));
                            g_nEggArray[i, j].m_dwTime++;
                            if (g_nEggArray[i, j].m_dwTime >= 10)
                            {
                                g_nEggArray[i, j].m_nCurrType = EGG_TYPE.EGG_TYPE_NONE;
                                g_nEggArray[i, j].m_nPara1 = 0;
                                g_nEggArray[i, j].m_nPara2 = 0;
                                g_nEggArray[i, j].m_dwTime = 0;
                            }
                        }
                        else if (g_nEggArray[i, j].m_nCurrType == EGG_TYPE.EGG_TYPE_ADD)
                        {
                            ScreenManager.SpriteBatch.Draw(game_diamond[g_nEggArray[i, j].m_dwColor - 1], new Vector2(g_nEggArray[i, j].m_nX - EGG_JIAN_WIDTH / 2, g_nEggArray[i, j].m_nPara1 - EGG_JIAN_HEIGHT / 2), new Color(255, 255, 255, 255));

                            g_nEggArray[i, j].m_nPara1 += 10;
                            if (Math.Abs(g_nEggArray[i, j].m_nPara1 - g_nEggArray[i, j].m_nY) < 10)
                            {
                                g_nEggArray[i, j].m_nCurrType = EGG_TYPE.EGG_TYPE_NORMAL;
                                g_nEggArray[i, j].m_nPara1 = 0;
                            }
                        }
                    }
                }
            }
       
            // 转动过程很短(因为帧率太高) 会出现音乐连续播放的现象 必须进行限制
            if (bSoundBombFlag)
            {
                for (int i = 0; i < EGG_GAME_SCREEN_HEIGHT; i++)
                {
                    for (int j = 0; j < EGG_GAME_SCREEN_WIDTH; j++)
                    {
                        if (g_nEggArray[i, j].m_nCurrType == EGG_TYPE.EGG_TYPE_TURN)
                        {
                            if (g_nEggArray[i, j].m_nPara2 == 120 || g_nEggArray[i, j].m_nPara2 == 240)
                            {
                                if (TestThree(g_nEggArray[i, j].m_nPara1, g_nEggArray[i, j].m_nPara2))
                                {
                                    // 消赛并计算分数
                                    DelThree();
                                }
                            }
                        }
                    }
                }
            }
#endregion
            
            // 查找蛋位置空缺的位置并设置状态
            if (IsHaveNull())
            {
                FillNullPos();
            }

            // 设置新添加的位置
            if (IsHaveNull())
            {
                NewAddNullPos();
            }

            // 判断当前添加处理结束没有 如果结束则处理出现垂直蛋的判断
            if (g_bDealAfterNullAdd && (IsHaveAddStateEgg() == false))
            {
                g_bDealAfterNullAdd = false;
                DelThree();
            }


            // 绘制游戏得分信息
            if (g_dwGamePoint > 99999)
                g_dwGamePoint = 99999;

            uint[] dwPointNumber = new uint[5];

            dwPointNumber[0] = g_dwGamePoint / 10000;
            dwPointNumber[1] = g_dwGamePoint / 1000 - dwPointNumber[0] * 10;
            dwPointNumber[2] = g_dwGamePoint / 100 - dwPointNumber[0] * 100 - dwPointNumber[1] * 10;
            dwPointNumber[3] = g_dwGamePoint / 10 - dwPointNumber[0] * 1000 - dwPointNumber[1] * 100 - dwPointNumber[2] * 10;
            dwPointNumber[4] = g_dwGamePoint % 10;

            for (int i = 0; i < 5; i++)
            {
                ScreenManager.SpriteBatch.Draw(game_number[dwPointNumber[i]], new Vector2(120 + i * 27, 15), new Color(255, 255, 255, 255));
            }


            // 连击数 最大2位数 超过99暂时不考虑
            uint[] dwComboNumber = new uint[2];
            dwComboNumber[0] = g_nMaxComboCount / 10;
            dwComboNumber[1] = g_nMaxComboCount % 10;

            for (int i = 0; i < 2; i++)
            {
                ScreenManager.SpriteBatch.Draw(game_number[dwComboNumber[i]], new Vector2(410 + i * 27, 15), new Color(255, 255, 255, 255));
            }

            // 显示连击数
            if (g_ComboStruct.m_bValid)
            {
                if ((uint)Environment.TickCount < g_ComboStruct.m_dwShowTime + 500)
                {
                    if (g_ComboStruct.m_nCombo / 10 >= 1)
                    {
                        ScreenManager.SpriteBatch.Draw(game_number[g_ComboStruct.m_nCombo / 10],
                                                       new Vector2(212, 240),
                                                       new Rectangle(0, 0, game_number[g_ComboStruct.m_nCombo / 10].Width, game_number[g_ComboStruct.m_nCombo / 10].Height),
                                                       new Color(255, 255, 255, 255),
                                                       0,
                                                       new Vector2(game_number[g_ComboStruct.m_nCombo / 10].Width / 2, game_number[g_ComboStruct.m_nCombo / 10].Height / 2),
                                                       (float)(1 + (Environment.TickCount - g_ComboStruct.m_dwShowTime) / 500.0),
                                                       new SpriteEffects(),
                                                       0);
                    }
                    ScreenManager.SpriteBatch.Draw(game_number[g_ComboStruct.m_nCombo % 10],
                                                     new Vector2(240, 240),
                                                     new Rectangle(0, 0, game_number[g_ComboStruct.m_nCombo % 10].Width, game_number[g_ComboStruct.m_nCombo % 10].Height),
                                                     new Color(255, 255, 255, 255),
                                                     0,
                                                     new Vector2(game_number[g_ComboStruct.m_nCombo % 10].Width / 2, game_number[g_ComboStruct.m_nCombo % 10].Height / 2),
                                                     (float)(1 + (Environment.TickCount - g_ComboStruct.m_dwShowTime) / 500.0),
                                                     new SpriteEffects(),
                                                     0);
                }
                else
                {
                    if (g_ComboStruct.m_nCombo / 10 >= 1)
                    {
                        ScreenManager.SpriteBatch.Draw(game_number[g_ComboStruct.m_nCombo / 10],
                                                        new Vector2(212, 240),
                                                        new Rectangle(0, 0, game_number[g_ComboStruct.m_nCombo / 10].Width, game_number[g_ComboStruct.m_nCombo / 10].Height),
                                                        new Color(255, 255, 255, 255),
                                                        0,
                                                        new Vector2(game_number[g_ComboStruct.m_nCombo / 10].Width / 2, game_number[g_ComboStruct.m_nCombo / 10].Height / 2),
                                                        2.0f,
                                                        new SpriteEffects(),
                                                        0);
                    }
                    ScreenManager.SpriteBatch.Draw(game_number[g_ComboStruct.m_nCombo % 10],
                                                     new Vector2(240, 240),
                                                     new Rectangle(0, 0, game_number[g_ComboStruct.m_nCombo % 10].Width, game_number[g_ComboStruct.m_nCombo % 10].Height),
                                                     new Color(255, 255, 255, 255),
                                                     0,
                                                     new Vector2(game_number[g_ComboStruct.m_nCombo % 10].Width / 2, game_number[g_ComboStruct.m_nCombo % 10].Height / 2),
                                                     2.0f,
                                                     new SpriteEffects(),
                                                     0);
                }

                if ((uint)Environment.TickCount > g_ComboStruct.m_dwShowTime + 1000)
                {
                    g_ComboStruct.m_bValid = false;
                }
            }



            ScreenManager.SpriteBatch.End();
        }



        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            
            if (input.PauseGame)
            {
                finishCurrentGame();
                return;
            }

            touchState = TouchPanel.GetState();
            bool bFlag = false;

            foreach (TouchLocation tl in touchState)
            {
                switch (tl.State)
                {
                    case TouchLocationState.Pressed:
                        bFlag = true;
                        DealLeftUp(tl.Position);
                        break;
                    case TouchLocationState.Moved:
                        break;
                    case TouchLocationState.Released:
                        break;
                }
            }

            if (accelState != null && Math.Abs(accelState.X) > 1f / 10f)
            {
                int nFlag = 1;

                if (accelState.X > 0)
                    nFlag = -1;
            }
            

            // Check for input to move left/right
            // Try to find the gamepad or keyboard actions of interest.  We respond
            // to either digital or analog actions, in this example.
            KeyboardState keyboardState = Keyboard.GetState();
            if (input.CurrentGamePadStates[0].DPad.Left == ButtonState.Pressed ||
                keyboardState.IsKeyDown(Keys.Left) ||
                input.CurrentGamePadStates[0].DPad.Right == ButtonState.Pressed ||
                keyboardState.IsKeyDown(Keys.Right))
            {
            }

            // Check for input to Shoot
            // Try to find the gamepad or keyboard actions of interest.  We respond
            // to either digital or analog actions, in this example
            if (input.CurrentGamePadStates[0].IsButtonDown(Buttons.A) ||
                input.CurrentGamePadStates[0].IsButtonDown(Buttons.B) ||
                input.CurrentGamePadStates[0].ThumbSticks.Left.Y > 0.25f ||
                keyboardState.IsKeyDown(Keys.Space))
            {
            }

            // Check for exit
            if (input.CurrentGamePadStates[0].Buttons.Back == ButtonState.Pressed)
            {
                finishCurrentGame();
            }
        }


        /// <summary>
        /// Ends the game and returns to the title screen. All significant game
        /// state is lost by calling this.
        /// </summary>
        private void finishCurrentGame()
        {
            // Save out the final game state one more time
            GameData gameMem = new GameData();
            gameMem.m_Score = g_dwGamePoint;
            gameMem.m_MaxCombo = g_nMaxComboCount;
            SaveGameData(gameMem);

            // Exit all the screens. Creating a new BG screen to create new sprite batch instances
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new BackgroundScreen());

            // Return to the main menu screen.
            ScreenManager.AddScreen(new MainMenuScreen());
        }


        // 游戏场景初始化
        void Init(int nBaseX, int nBaseY, int nHard)
        {
            g_nBaseX = nBaseX;
            g_nBaseY = nBaseY;
            g_nHard = nHard;

            do
            {
                // 重新生成之前清空数组
                Array.Clear(g_nEggArray, 0, g_nEggArray.Length);
                // 游戏场景初始化
                for (int i = 0; i < EGG_GAME_SCREEN_HEIGHT; i++)
                {
                    for (int j = 0; j < EGG_GAME_SCREEN_WIDTH; j++)
                    {
                        if (j % 2 == 0)
                        {
                            g_nEggArray[i, j].m_nX = nBaseX + EGG_JIAN_WIDTH * j;
                            g_nEggArray[i, j].m_nY = nBaseY + EGG_JIAN_HEIGHT * i;
                        }
                        else
                        {
                            g_nEggArray[i, j].m_nX = nBaseX + EGG_JIAN_WIDTH * j;
                            g_nEggArray[i, j].m_nY = nBaseY + EGG_JIAN_HEIGHT * i + EGG_JIAN_HEIGHT / 2;
                        }

                        // 给方块赋值
                        g_nEggArray[i, j].m_dwColor = (uint)random.Next(g_nHard) + 1;

                        // 设置无效区域节点
                        if ((j % 2 == 1) && (i == 11))
                        {
                            
                        }
                        else
                        {
                            g_nEggArray[i, j].m_nCurrType = EGG_TYPE.EGG_TYPE_NORMAL;
                        }
                    }
                }

                // 查找中心点
                // 对于每个蛋 左右各有两个蛋(也可能不符合)  判断这几个蛋是否符合构成中心点的条件
                // 4种情况
                //1.第一列
                //         2 0
                //         1 3
                //2.第一行
                //         3 1 0
                //         2
                //3.最后列
                //         0 2
                //         3 1
                //4.最后行
                //         0 1 3
                //           2
                //在第一行数右边的有效区域(和左边同样处理)
                //         2   0
                //         1 3
                // 由于数组会自动把值初始化为0   故i=0  j=0的值不需要设置 第8列全为0
                int nCount = 0;
                for (int i = 0; i < 11; i++)
                {
                    for (int j = 0; j < EGG_GAME_SCREEN_WIDTH; j++)
                    {
                        if ((g_nEggArray[i, j].m_nCurrType != EGG_TYPE.EGG_TYPE_NONE) && (g_nEggArray[i + 1, j].m_nCurrType != EGG_TYPE.EGG_TYPE_NONE))
                        {
                            if (j % 2 == 0)
                            {
                                // 右侧
                                if (j != EGG_GAME_SCREEN_WIDTH - 1)
                                {
                                    g_nCenterPos[nCount].m_nX = g_nEggArray[i, j].m_nX + EGG_JIAN_WIDTH/2;
                                    g_nCenterPos[nCount].m_nY = g_nEggArray[i, j].m_nY + EGG_JIAN_HEIGHT/2;

                                    g_nCenterPos[nCount].m_nEggX[0] = i;
                                    g_nCenterPos[nCount].m_nEggY[0] = j;

                                    g_nCenterPos[nCount].m_nEggX[1] = i;
                                    g_nCenterPos[nCount].m_nEggY[1] = j + 1;

                                    g_nCenterPos[nCount].m_nEggX[2] = i + 1;
                                    g_nCenterPos[nCount].m_nEggY[2] = j;

                                    g_nCenterPos[nCount].m_bValid = true;
                                    nCount++;
                                }
                                // 左侧
                                if (j != 0)
                                {
                                    g_nCenterPos[nCount].m_nX = g_nEggArray[i, j].m_nX - EGG_JIAN_WIDTH/2;
                                    g_nCenterPos[nCount].m_nY = g_nEggArray[i, j].m_nY + EGG_JIAN_HEIGHT/2;

                                    g_nCenterPos[nCount].m_nEggX[0] = i;
                                    g_nCenterPos[nCount].m_nEggY[0] = j;

                                    g_nCenterPos[nCount].m_nEggX[1] = i + 1;
                                    g_nCenterPos[nCount].m_nEggY[1] = j;

                                    g_nCenterPos[nCount].m_nEggX[2] = i;
                                    g_nCenterPos[nCount].m_nEggY[2] = j - 1;

                                    g_nCenterPos[nCount].m_bValid = true;
                                    nCount++;
                                }
                            }
                            else
                            {
                                // 右侧
                                if (j != EGG_GAME_SCREEN_WIDTH - 1)
                                {
                                    g_nCenterPos[nCount].m_nX = g_nEggArray[i, j].m_nX + EGG_JIAN_WIDTH/2;
                                    g_nCenterPos[nCount].m_nY = g_nEggArray[i, j].m_nY + EGG_JIAN_HEIGHT/2;

                                    g_nCenterPos[nCount].m_nEggX[0] = i;
                                    g_nCenterPos[nCount].m_nEggY[0] = j;

                                    g_nCenterPos[nCount].m_nEggX[1] = i + 1;
                                    g_nCenterPos[nCount].m_nEggY[1] = j + 1;

                                    g_nCenterPos[nCount].m_nEggX[2] = i + 1;
                                    g_nCenterPos[nCount].m_nEggY[2] = j;

                                    g_nCenterPos[nCount].m_bValid = true;
                                    nCount++;
                                }
                                // 左侧
                                if (j != 0)
                                {
                                    g_nCenterPos[nCount].m_nX = g_nEggArray[i, j].m_nX - EGG_JIAN_WIDTH/2;
                                    g_nCenterPos[nCount].m_nY = g_nEggArray[i, j].m_nY + EGG_JIAN_HEIGHT/2;

                                    g_nCenterPos[nCount].m_nEggX[0] = i;
                                    g_nCenterPos[nCount].m_nEggY[0] = j;

                                    g_nCenterPos[nCount].m_nEggX[1] = i + 1;
                                    g_nCenterPos[nCount].m_nEggY[1] = j;

                                    g_nCenterPos[nCount].m_nEggX[2] = i + 1;
                                    g_nCenterPos[nCount].m_nEggY[2] = j - 1;

                                    g_nCenterPos[nCount].m_bValid = true;
                                    nCount++;
                                }
                            }
                        }
                    }
                }
            } while (TestThree(0, 0));
        }

        // 获取目标方块的左侧所有方块
        int getLeftAllEgg(int x, int y, int[] pObjX, int[] pObjY)
        {
            int nCount = 0;

            for (int i = 1; i < EGG_GAME_SCREEN_WIDTH; i++)
            {
                if (y - i >= 0)
                {
                    if (getEggType(x, y - i) != EGG_TYPE.EGG_TYPE_NONE)
                    {
                        pObjX[nCount] = x;
                        pObjY[nCount] = y - i;

                        nCount++;
                    }
                }
            }

            return nCount;
        }

        // 获取目标方块的右侧所有方块
        int getRightAllEgg(int x, int y, int[] pObjX, int[] pObjY)
        {
            int nCount = 0;

            for (int i = 1; i < EGG_GAME_SCREEN_WIDTH; i++)
            {
                if (y + i < EGG_GAME_SCREEN_WIDTH)
                {
                    if (getEggType(x, y + i) != EGG_TYPE.EGG_TYPE_NONE)
                    {
                        pObjX[nCount] = x;
                        pObjY[nCount] = y + i;

                        nCount++;
                    }
                }
            }

            return nCount;
        }

        // 获取目标方块的上侧所有方块
        int getUpAllEgg(int x, int y,int[] pObjX,int[] pObjY)
        {
            int nCount = 0;

            for (int i = x-1; i >= 0; i--)
            {
                if (getEggType(i, y) != EGG_TYPE.EGG_TYPE_NONE)
                {
                    pObjX[nCount] = i;
                    pObjY[nCount] = y;

                    nCount++;
                }
            }

            return nCount;
        }
        
        // 获取方块信息
        EGG_TYPE getEggType(int x, int y)
        {
            return g_nEggArray[x, y].m_nCurrType;
        }

        // 根据当前点击的坐标得到三个方块的位置
        void getThreeEggFromMousePos(int xMouse, int yMouse, int[] pObjX, int[] pObjY)
        {
        }

        // 处理点击抬起消息
        void DealLeftUp(Vector2 pos)
        {
            int nCenterDotCount = 192;
            int x1;
            int y1;
            int x2;
            int y2;
            int x3;
            int y3;

            // 先判断转动是否结束  否则退出当前的转动
            for (int i = 0; i < nCenterDotCount; i++)
            {
                if (g_nCenterPos[i].m_bValid)
                {
                    x1 = g_nCenterPos[i].m_nEggX[0];
                    y1 = g_nCenterPos[i].m_nEggY[0];
                    x2 = g_nCenterPos[i].m_nEggX[1];
                    y2 = g_nCenterPos[i].m_nEggY[1];
                    x3 = g_nCenterPos[i].m_nEggX[2];
                    y3 = g_nCenterPos[i].m_nEggY[2];

                    // 有正在转动的
                    if ((g_nEggArray[x1, y1].m_nCurrType != EGG_TYPE.EGG_TYPE_NORMAL) ||
                        (g_nEggArray[x2, y2].m_nCurrType != EGG_TYPE.EGG_TYPE_NORMAL) ||
                        (g_nEggArray[x3, y3].m_nCurrType != EGG_TYPE.EGG_TYPE_NORMAL))
                    {
                        return;
                    }
                }
            }

            for (int i = 0; i < nCenterDotCount; i++)
            {
                if (g_nCenterPos[i].m_bValid)
                {
                    Rectangle r = new Rectangle(g_nCenterPos[i].m_nX - 20, g_nCenterPos[i].m_nY - 20, 40, 40);
                    Point p = new Point((int)pos.X, (int)pos.Y);
                    if (r.Contains(p))
                    {
                        // 在该区域内 转动 然后进行消赛的判断
                        // 确保3个蛋都正常只判断转动这一个动作 转动过程中不给予检测  转动完毕后进行消赛的判断
                        if ((g_nEggArray[g_nCenterPos[i].m_nEggX[0], g_nCenterPos[i].m_nEggY[0]].m_nCurrType == EGG_TYPE.EGG_TYPE_NORMAL) &&
                            (g_nEggArray[g_nCenterPos[i].m_nEggX[1], g_nCenterPos[i].m_nEggY[1]].m_nCurrType == EGG_TYPE.EGG_TYPE_NORMAL) &&
                            (g_nEggArray[g_nCenterPos[i].m_nEggX[2], g_nCenterPos[i].m_nEggY[2]].m_nCurrType == EGG_TYPE.EGG_TYPE_NORMAL))
                        {
                            g_nEggArray[g_nCenterPos[i].m_nEggX[0], g_nCenterPos[i].m_nEggY[0]].m_nCurrType = EGG_TYPE.EGG_TYPE_TURN;
                            g_nEggArray[g_nCenterPos[i].m_nEggX[0], g_nCenterPos[i].m_nEggY[0]].m_nPara1 = i;

                            g_nEggArray[g_nCenterPos[i].m_nEggX[1], g_nCenterPos[i].m_nEggY[1]].m_nCurrType = EGG_TYPE.EGG_TYPE_TURN;
                            g_nEggArray[g_nCenterPos[i].m_nEggX[1], g_nCenterPos[i].m_nEggY[1]].m_nPara1 = i;

                            g_nEggArray[g_nCenterPos[i].m_nEggX[2], g_nCenterPos[i].m_nEggY[2]].m_nCurrType = EGG_TYPE.EGG_TYPE_TURN;
                            g_nEggArray[g_nCenterPos[i].m_nEggX[2], g_nCenterPos[i].m_nEggY[2]].m_nPara1 = i;
                        }
                        return;
                    }
                }
            }
        }

        // 判断当前转动是否能消除3个方块
        public bool TestThree(int dwCenterIndex, int nDegree)
        {
            uint[] dwColorArray = new uint[96];

            // 保存临时颜色的蛋信息
            Array.Clear(dwColorArray, 0, dwColorArray.Length);

            for (int i = 0; i < EGG_GAME_SCREEN_HEIGHT; i++)
            {
                for (int j = 0; j < EGG_GAME_SCREEN_WIDTH; j++)
                {
                    if (g_nEggArray[i, j].m_nCurrType == EGG_TYPE.EGG_TYPE_NORMAL)
                    {
                        dwColorArray[i * EGG_GAME_SCREEN_WIDTH + j] = g_nEggArray[i, j].m_dwColor;
                    }
                }
            }

            // 先判断中心点处的方块
            uint dwValue1;
            uint dwValue2;
            uint dwValue3;
            int x1;
            int y1;
            int x2;
            int y2;
            int x3;
            int y3;

            if (g_nCenterPos[dwCenterIndex].m_bValid)
            {
                x1 = g_nCenterPos[dwCenterIndex].m_nEggX[0];
                y1 = g_nCenterPos[dwCenterIndex].m_nEggY[0];
                x2 = g_nCenterPos[dwCenterIndex].m_nEggX[1];
                y2 = g_nCenterPos[dwCenterIndex].m_nEggY[1];
                x3 = g_nCenterPos[dwCenterIndex].m_nEggX[2];
                y3 = g_nCenterPos[dwCenterIndex].m_nEggY[2];

                dwValue1 = g_nEggArray[x1, y1].m_dwColor;
                dwValue2 = g_nEggArray[x2, y2].m_dwColor;
                dwValue3 = g_nEggArray[x3, y3].m_dwColor;

                // 转动 只保存转动后的结果 并不真的改变当前的位置
                if (nDegree == 120)
                {
                     dwColorArray[x1 * EGG_GAME_SCREEN_WIDTH + y1] = dwValue3;
                     dwColorArray[x2 * EGG_GAME_SCREEN_WIDTH + y2] = dwValue1;
                     dwColorArray[x3 * EGG_GAME_SCREEN_WIDTH + y3] = dwValue2;
                }
                else if (nDegree == 240)
                {
                     dwColorArray[x2 * EGG_GAME_SCREEN_WIDTH + y2] = dwValue3;
                     dwColorArray[x1 * EGG_GAME_SCREEN_WIDTH + y1] = dwValue2;
                     dwColorArray[x3 * EGG_GAME_SCREEN_WIDTH + y3] = dwValue1;
                }
            }

            int nValueCenterDot = 192;

            for (int i = 0; i < nValueCenterDot; i++)
            {
                if (g_nCenterPos[i].m_bValid)
                {
                     x1 = g_nCenterPos[i].m_nEggX[0];
                     y1 = g_nCenterPos[i].m_nEggY[0];
                     x2 = g_nCenterPos[i].m_nEggX[1];
                     y2 = g_nCenterPos[i].m_nEggY[1];
                     x3 = g_nCenterPos[i].m_nEggX[2];
                     y3 = g_nCenterPos[i].m_nEggY[2];

                     dwValue1 = dwColorArray[x1 * EGG_GAME_SCREEN_WIDTH + y1];
                     dwValue2 = dwColorArray[x2 * EGG_GAME_SCREEN_WIDTH + y2];
                     dwValue3 = dwColorArray[x3 * EGG_GAME_SCREEN_WIDTH + y3];

                    // 有符合三相同的
                    if ((dwValue1 == dwValue2) && (dwValue2 == dwValue3))
                    {
                         // 把当前转动的方块还原为原来的方块 然后再判断
                         // 这里只是为了防止整个中点都初始化为0的操作是无效的 
                         x1 = g_nCenterPos[dwCenterIndex].m_nEggX[0];
                         y1 = g_nCenterPos[dwCenterIndex].m_nEggY[0];
                         x2 = g_nCenterPos[dwCenterIndex].m_nEggX[1];
                         y2 = g_nCenterPos[dwCenterIndex].m_nEggY[1];
                         x3 = g_nCenterPos[dwCenterIndex].m_nEggX[2];
                         y3 = g_nCenterPos[dwCenterIndex].m_nEggY[2];

                         g_nEggArray[x1, y1].m_nCurrType = EGG_TYPE.EGG_TYPE_NORMAL;
                         g_nEggArray[x1, y1].m_nPara1 = 0;
                         g_nEggArray[x1, y1].m_nPara2 = 0;
                         g_nEggArray[x1, y1].m_dwColor = dwColorArray[x1 * EGG_GAME_SCREEN_WIDTH + y1];
                         g_nEggArray[x2, y2].m_nCurrType = EGG_TYPE.EGG_TYPE_NORMAL;
                         g_nEggArray[x2, y2].m_nPara1 = 0;
                         g_nEggArray[x2, y2].m_nPara2 = 0;
                         g_nEggArray[x2, y2].m_dwColor = dwColorArray[x2 * EGG_GAME_SCREEN_WIDTH + y2];
                         g_nEggArray[x3, y3].m_nCurrType = EGG_TYPE.EGG_TYPE_NORMAL;
                         g_nEggArray[x3, y3].m_nPara1 = 0;
                         g_nEggArray[x3, y3].m_nPara2 = 0;
                         g_nEggArray[x3, y3].m_dwColor = dwColorArray[x3 * EGG_GAME_SCREEN_WIDTH + y3];

                         
                        return true;
                    }
                }
            }

            return false;
        }


        // 删除3个蛋
        private void DelThree()
        {
            uint dwValue1;
            uint dwValue2;
            uint dwValue3;
            int x1;
            int y1;
            int x2;
            int y2;
            int x3;
            int y3;

            bool bFlag = false;


            int nCenterNum = 192;
            for (int i = 0; i < nCenterNum; i++)
            {
                if (g_nCenterPos[i].m_bValid)
                {
                    x1 = g_nCenterPos[i].m_nEggX[0];
                    y1 = g_nCenterPos[i].m_nEggY[0];
                    x2 = g_nCenterPos[i].m_nEggX[1];
                    y2 = g_nCenterPos[i].m_nEggY[1];
                    x3 = g_nCenterPos[i].m_nEggX[2];
                    y3 = g_nCenterPos[i].m_nEggY[2];

                    dwValue1 = g_nEggArray[x1, y1].m_dwColor;
                    dwValue2 = g_nEggArray[x2, y2].m_dwColor;
                    dwValue3 = g_nEggArray[x3, y3].m_dwColor;

                    if ((dwValue1 == dwValue2) && (dwValue2 == dwValue3))
                    {
                        // 消赛开始
                        bFlag = true;

                        g_nEggArray[x1, y1].m_nCurrType = EGG_TYPE.EGG_TYPE_DISAPPEAR;
                        g_nEggArray[x2, y2].m_nCurrType = EGG_TYPE.EGG_TYPE_DISAPPEAR;
                        g_nEggArray[x3, y3].m_nCurrType = EGG_TYPE.EGG_TYPE_DISAPPEAR;
                        g_nEggArray[x1, y1].m_dwTime = 0;
                        g_nEggArray[x2, y2].m_dwTime = 0;
                        g_nEggArray[x3, y3].m_dwTime = 0;

                        // 增加分数
                        g_dwGamePoint += 30 * (g_nComboCount + 1);
                    }
                }
            }

            if (!bFlag)
            {
                g_nComboCount = 0;
            }
        }

        // 判断是否有空闲节点  有的话返回true 没有返回false
        private bool IsHaveNull()
        {
            int nCenterNum = 192;

            for (int i = 0; i < nCenterNum; i++)
            {
                if (g_nCenterPos[i].m_bValid)
                {
                    int x1 = g_nCenterPos[i].m_nEggX[0];
                    int y1 = g_nCenterPos[i].m_nEggY[0];
                    int x2 = g_nCenterPos[i].m_nEggX[1];
                    int y2 = g_nCenterPos[i].m_nEggY[1];
                    int x3 = g_nCenterPos[i].m_nEggX[2];
                    int y3 = g_nCenterPos[i].m_nEggY[2];

                    if (((g_nEggArray[x1, y1].m_nCurrType == EGG_TYPE.EGG_TYPE_NONE))
                        ||
                        ((g_nEggArray[x2, y2].m_nCurrType == EGG_TYPE.EGG_TYPE_NONE))
                        ||
                        ((g_nEggArray[x3, y3].m_nCurrType == EGG_TYPE.EGG_TYPE_NONE)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // 补充空白蛋  原理:空白蛋的上方有蛋第最上方的下移
        private void FillNullPos()
        {
            int nCenterNum = 192;
            int x1;
            int y1;
            int x2;
            int y2;
            int x3;
            int y3;
            int[] pObox1x = new int[18];
            int[] pObox1y = new int[18];
            int[] pObox2x = new int[18];
            int[] pObox2y = new int[18];
            int[] pObox3x = new int[18];
            int[] pObox3y = new int[18];
            int nCount1;
            int nCount2;
            int nCount3;
            EggStruct tempStruct = new EggStruct();
            int nFillNullCount = 0;

            for (int i = 0; i < nCenterNum; i++)
            {
                if (g_nCenterPos[i].m_bValid)
                {
                    x1 = g_nCenterPos[i].m_nEggX[0];
                    y1 = g_nCenterPos[i].m_nEggY[0];
                    x2 = g_nCenterPos[i].m_nEggX[1];
                    y2 = g_nCenterPos[i].m_nEggY[1];
                    x3 = g_nCenterPos[i].m_nEggX[2];
                    y3 = g_nCenterPos[i].m_nEggY[2]; 

                    nFillNullCount = 0;
                    while (g_nEggArray[x1, y1].m_nCurrType == EGG_TYPE.EGG_TYPE_NONE)
                    {
                        // 取得当前方块上方的所有方块
                         nCount1 = getUpAllEgg(x1, y1, pObox1x, pObox1y);

                        for (int k = 0; k < nCount1; k++)
                        {
                            tempStruct.m_dwColor = g_nEggArray[pObox1x[k] + 1, pObox1y[k]].m_dwColor;
                            tempStruct.m_nCurrType = g_nEggArray[pObox1x[k] + 1, pObox1y[k]].m_nCurrType;

                            g_nEggArray[pObox1x[k] + 1, pObox1y[k]].m_dwColor = g_nEggArray[pObox1x[k], pObox1y[k]].m_dwColor;
                            g_nEggArray[pObox1x[k] + 1, pObox1y[k]].m_nCurrType = g_nEggArray[pObox1x[k], pObox1y[k]].m_nCurrType;

                            g_nEggArray[pObox1x[k], pObox1y[k]].m_dwColor = tempStruct.m_dwColor;
                            g_nEggArray[pObox1x[k], pObox1y[k]].m_nCurrType = tempStruct.m_nCurrType; 

                            g_nEggArray[pObox1x[k] + 1, pObox1y[k]].m_nCurrType = EGG_TYPE.EGG_TYPE_ADD;
                            g_nEggArray[pObox1x[k] + 1, pObox1y[k]].m_nPara1 = g_nEggArray[pObox1x[k] + 1, pObox1y[k]].m_nY - EGG_JIAN_HEIGHT;    // 防止一直添加方块而不进行消赛 
                            g_bDealAfterNullAdd = true;
                        }

                        // 防止异常的时候死循环
                        if (++nFillNullCount > 64)
                        {
                            break;
                        }
                    }

                    nFillNullCount = 0;
                    while (g_nEggArray[x2, y2].m_nCurrType == EGG_TYPE.EGG_TYPE_NONE)
                    {
                         nCount2 = getUpAllEgg(x2, y2, pObox2x, pObox2y);

                        for (int k = 0; k < nCount2; k++)
                        {
                            tempStruct.m_dwColor = g_nEggArray[pObox2x[k] + 1, pObox2y[k]].m_dwColor;
                            tempStruct.m_nCurrType = g_nEggArray[pObox2x[k] + 1, pObox2y[k]].m_nCurrType;

                            g_nEggArray[pObox2x[k] + 1, pObox2y[k]].m_dwColor = g_nEggArray[pObox2x[k], pObox2y[k]].m_dwColor;
                            g_nEggArray[pObox2x[k] + 1, pObox2y[k]].m_nCurrType = g_nEggArray[pObox2x[k], pObox2y[k]].m_nCurrType;

                            g_nEggArray[pObox2x[k], pObox2y[k]].m_dwColor = tempStruct.m_dwColor;
                            g_nEggArray[pObox2x[k], pObox2y[k]].m_nCurrType = tempStruct.m_nCurrType;

                            g_nEggArray[pObox2x[k] + 1, pObox2y[k]].m_nCurrType = EGG_TYPE.EGG_TYPE_ADD;
                            g_nEggArray[pObox2x[k] + 1, pObox2y[k]].m_nPara1 = g_nEggArray[pObox2x[k] + 1, pObox2y[k]].m_nY - EGG_JIAN_HEIGHT;    // 防止一直添加方块而不进行消赛 
                            g_bDealAfterNullAdd = true;
                        }

                        // 防止异常的时候死循环
                        if (++nFillNullCount > 64)
                        {
                            break;
                        }
                    }

                    nFillNullCount = 0;
                    while (g_nEggArray[x3, y3].m_nCurrType == EGG_TYPE.EGG_TYPE_NONE)
                    {
                         nCount3 = getUpAllEgg(x3, y3, pObox3x, pObox3y);

                        for (int k = 0; k < nCount3; k++)
                        {
                            tempStruct.m_dwColor = g_nEggArray[pObox3x[k] + 1, pObox3y[k]].m_dwColor;
                            tempStruct.m_nCurrType = g_nEggArray[pObox3x[k] + 1, pObox3y[k]].m_nCurrType;

                            g_nEggArray[pObox3x[k] + 1, pObox3y[k]].m_dwColor = g_nEggArray[pObox3x[k], pObox3y[k]].m_dwColor;
                            g_nEggArray[pObox3x[k] + 1, pObox3y[k]].m_nCurrType = g_nEggArray[pObox3x[k], pObox3y[k]].m_nCurrType;

                            g_nEggArray[pObox3x[k], pObox3y[k]].m_dwColor = tempStruct.m_dwColor;
                            g_nEggArray[pObox3x[k], pObox3y[k]].m_nCurrType = tempStruct.m_nCurrType;

                            g_nEggArray[pObox3x[k] + 1, pObox3y[k]].m_nCurrType = EGG_TYPE.EGG_TYPE_ADD;
                            g_nEggArray[pObox3x[k] + 1, pObox3y[k]].m_nPara1 = g_nEggArray[pObox3x[k] + 1, pObox3y[k]].m_nY - EGG_JIAN_HEIGHT;    // 防止一直添加方块而不进行消赛 
                            g_bDealAfterNullAdd = true;
                        }

                        // 防止异常的时候死循环
                        if (++nFillNullCount > 64)
                        {
                            break;
                        }
                    }
                }
            }
        }

        // 添加空蛋
        private void NewAddNullPos()
        {
            bool bFlag = false;

            int nCenterNum = 192;

            int[] nColumArray = new int[EGG_GAME_SCREEN_WIDTH];

            for (int i = 0; i < EGG_GAME_SCREEN_WIDTH; i++)
            {
                nColumArray[i] = 1;
            }

            //逆序查找节点
            for (int i = nCenterNum - 1; i >= 0; i--)
            {
                if (g_nCenterPos[i].m_bValid)
                {
                    int x1 = g_nCenterPos[i].m_nEggX[0];
                    int y1 = g_nCenterPos[i].m_nEggY[0];
                    int x2 = g_nCenterPos[i].m_nEggX[1];
                    int y2 = g_nCenterPos[i].m_nEggY[1];
                    int x3 = g_nCenterPos[i].m_nEggX[2];
                    int y3 = g_nCenterPos[i].m_nEggY[2]; 

                    if (g_nEggArray[x1, y1].m_nCurrType == EGG_TYPE.EGG_TYPE_NONE)
                    {
                        g_nEggArray[x1, y1].m_nCurrType = EGG_TYPE.EGG_TYPE_ADD;
                        g_nEggArray[x1, y1].m_nPara1 = g_nBaseY - EGG_JIAN_HEIGHT * (nColumArray[y1]++);    // 防止一直添加方块而不进行消赛
                        g_nEggArray[x1, y1].m_dwColor = (uint)random.Next(g_nHard) + 1;

                        if (y1 % 2 == 0)
                        {
                            g_nEggArray[x1, y1].m_nY = g_nBaseY + EGG_JIAN_HEIGHT * x1;
                        }
                        else
                        {
                            g_nEggArray[x1, y1].m_nY = g_nBaseY + EGG_JIAN_HEIGHT * x1 + EGG_JIAN_HEIGHT / 2;
                        }

                        g_nEggArray[x1, y1].m_nX = g_nBaseX + EGG_JIAN_WIDTH * y1;
                        g_bDealAfterNullAdd = true;
                        bFlag = true;
                    }

                    if (g_nEggArray[x2, y2].m_nCurrType == EGG_TYPE.EGG_TYPE_NONE)
                    {
                        g_nEggArray[x2, y2].m_nCurrType = EGG_TYPE.EGG_TYPE_ADD;
                        g_nEggArray[x2, y2].m_nPara1 = g_nBaseY - EGG_JIAN_HEIGHT * (nColumArray[y2]++);    // 防止一直添加方块而不进行消赛
                        g_nEggArray[x2, y2].m_dwColor = (uint)random.Next(g_nHard) + 1;

                        if (y2 % 2 == 0)
                        {
                            g_nEggArray[x2, y2].m_nY = g_nBaseY + EGG_JIAN_HEIGHT * x2;
                        }
                        else
                        {
                            g_nEggArray[x2, y2].m_nY = g_nBaseY + EGG_JIAN_HEIGHT * x2 + EGG_JIAN_HEIGHT / 2;
                        }

                        g_nEggArray[x2, y2].m_nX = g_nBaseX + EGG_JIAN_WIDTH * y2;
                        g_bDealAfterNullAdd = true;
                        bFlag = true;
                    }

                    if (g_nEggArray[x3, y3].m_nCurrType == EGG_TYPE.EGG_TYPE_NONE)
                    {
                        g_nEggArray[x3, y3].m_nCurrType = EGG_TYPE.EGG_TYPE_ADD;
                        g_nEggArray[x3, y3].m_nPara1 = g_nBaseY - EGG_JIAN_HEIGHT * (nColumArray[y3]++);    // 防止一直添加方块而不进行消赛
                        g_nEggArray[x3, y3].m_dwColor = (uint)random.Next(g_nHard) + 1;

                        if (y3 % 2 == 0)
                        {
                            g_nEggArray[x3, y3].m_nY = g_nBaseY + EGG_JIAN_HEIGHT * x3;
                        }
                        else
                        {
                            g_nEggArray[x3, y3].m_nY = g_nBaseY + EGG_JIAN_HEIGHT * x3 + EGG_JIAN_HEIGHT / 2;
                        }

                        g_nEggArray[x3,y3].m_nX = g_nBaseX + EGG_JIAN_WIDTH * y3;
                        g_bDealAfterNullAdd = true;
                        bFlag = true;
                    }
                }
            }

            if(bFlag)
            {
                g_nComboCount++;

                if (g_nComboCount > g_nMaxComboCount)
                {
                    g_nMaxComboCount = g_nComboCount;
                }
                if (g_nComboCount >= 2)
                {
                    g_ComboStruct.m_bValid = true;
                    g_ComboStruct.m_dwShowTime = (uint)Environment.TickCount;
                    g_ComboStruct.m_nCombo = (int)g_nComboCount; 
                }
            }
        }

        // 判断有没有处于补充新节点状态  有则返回true 否则false
        private bool IsHaveAddStateEgg()
        {
            int nCenterNum = 192;

            for (int i = 0; i < nCenterNum; i++)
            {
                if (g_nCenterPos[i].m_bValid)
                {
                    int x1 = g_nCenterPos[i].m_nEggX[0];
                    int y1 = g_nCenterPos[i].m_nEggY[0];
                    int x2 = g_nCenterPos[i].m_nEggX[1];
                    int y2 = g_nCenterPos[i].m_nEggY[1];
                    int x3 = g_nCenterPos[i].m_nEggX[2];
                    int y3 = g_nCenterPos[i].m_nEggY[2];

                    if (((g_nEggArray[x1, y1].m_nCurrType == EGG_TYPE.EGG_TYPE_ADD))
                        ||
                        ((g_nEggArray[x2, y2].m_nCurrType == EGG_TYPE.EGG_TYPE_ADD))
                        ||
                        ((g_nEggArray[x3, y3].m_nCurrType == EGG_TYPE.EGG_TYPE_ADD)))
                    {
                        return true;
                    }
                }

            }

            return false;
        }
        #endregion

        #region 游戏数据
        //存储在文件中结构
        public struct GameData
        {
            public UInt32 m_Score;
            public UInt32 m_MaxCombo;
        }

        //存数据
        private void SaveGameData(GameData gameData)
        {
            IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication();
            IsolatedStorageFileStream stream = null;
            //取得创建已存在的文件。
            stream = file.OpenFile("123", FileMode.Create);
            if (stream != null)
            {
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(gameData.m_Score);
                writer.Write(gameData.m_MaxCombo);
                stream.Close();
            }
        }
        //取数据
        private void LoadGameData()
        {
            //取得应用程序专用存储的单个实例。
            IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication();
            //是否存在文件。
            if (file.FileExists("123"))
            {
                IsolatedStorageFileStream stream = null;
                try
                {
                    //打开隔离存储区中特定路径上的文件，或创建用户范围的文件。
                    stream = file.OpenFile("123", FileMode.Open);
                }
                catch (IsolatedStorageException)
                {}

                if (stream != null)
                {
                    BinaryReader reader = new BinaryReader(stream);
                    // 上一局的得分不带入新游戏，只取回最大连击数
                    reader.ReadUInt32();
                    g_nMaxComboCount = reader.ReadUInt32();
                    stream.Close();
                }
            }
        }
        #endregion
    }
}
