/*
 * An enemy drawn from a horizontal sprite sheet of FrameCount+2 equal frames. While walking, it
 * moves right and cycles the walk frames every FrameTime ms. While attacking, it stays put, shows
 * frame FrameCount+1 right after an attack, and switches to frame FrameCount once the attack timer
 * passes a threshold. A red hit tint fades back to white each Update, as in Enemy.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    abstract class AnimatedEnemy : Enemy
    {
        public bool justAttacked;

        byte currentFrame;
        float animDeltaTime;
        Rectangle frame;

        protected abstract float FrameTime { get; }
        protected virtual byte FrameCount { get { return 3; } }

        public AnimatedEnemy(Dimension2D dim, Vector2 pos)
            : base(dim, pos)
        {
            // The base constructor set width to the whole sheet; it is narrowed to one frame, e.g.
            // 150 wide with 3 frames gives 30.
            width = dim.X / (FrameCount + 2);
            frame = new Rectangle(0, 0, width, height);
        }

        public override void Update(float delta)
        {
            if (color.G < 255)
            {
                // G and B rise by the frame delta in ms, cast to byte, and clamp at 255; at 16 ms
                // per update a full red tint clears in 16 updates.
                byte diff = (byte)delta;
                int compute = color.G + diff;
                if (compute >= 255) { color.B = 255; color.G = 255; }
                else { color.B += diff; color.G += diff; }
            }
            if (isAttacking)
            {
                // if just attacked, go to attack frame
                if (justAttacked)
                {
                    justAttacked = false;
                    currentFrame = (byte)(FrameCount + 1);
                    frame = new Rectangle(width * currentFrame, 0, width, height);
                }

                // AttackInterval / 2 is integer division; for 850 the threshold is 425 - 223.7,
                // about 201.3 ms.
                if (lastAttackTime >= AttackInterval / 2 - (AttackInterval / 3.8f))
                {
                    currentFrame = FrameCount;
                    frame = new Rectangle(width * currentFrame, 0, width, height);
                }

                lastAttackTime += delta;
                // The early return skips movement and the walk cycle while attacking.
                return;
            }

            pos.X += delta * SpeedPerMillisecond;
            if (animDeltaTime >= FrameTime)
            {
                // Subtracting rather than zeroing keeps any leftover time for the next frame.
                animDeltaTime -= FrameTime;
                currentFrame++;
                // Walking alternates over frames 1 to FrameCount-1, e.g. 1,2,1,2 with three
                // frames; frame 0 shows only until the first change.
                if (currentFrame >= FrameCount) { currentFrame = 1; }
                frame = new Rectangle(currentFrame * width, 0, width, height);
            }
            animDeltaTime += delta;
        }

        public Rectangle GetAnimationRectangle() { return frame; }

        public override EnemyAction AttackBuilding(ref Building b)
        {
            // The flag is set before the base hit sound and damage so the next Update shows the
            // attack frame.
            justAttacked = true;
            return base.AttackBuilding(ref b);
        }

        public override void Draw(Texture2D tex, SpriteBatch sb)
        {
            sb.Draw(tex, pos, new Rectangle?(frame), color);
        }
    }
}
