/*
 * Floating "+ amount" label that drifts upward and reports when it should be removed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OffenseDefense
{
    class TextBalloon
    {
        private string text;
        private float lifeTime = 0;
        private Vector2 pos;

        public TextBalloon(uint moneys, Vector2 position)
        {
            text = "+ " + moneys;
            pos = position;
        }

        /// <summary>
        /// Returns true, when it starts dying
        /// </summary>
        public bool Update(float delta)
        {
            lifeTime += delta;
            if (lifeTime >= 900)
                return true;

            // The upward step is speed squared over 2. At lifeTime 0 it is about 0.52 px; it
            // reaches 0 at 875 and rises slightly again until removal at 900, since the square is
            // never negative.
            float speed = (875 - lifeTime) / 854f;
            pos.Y -= speed * speed / 2;

            return false;
        }

        public void Draw(SpriteBatch sb, SpriteFont minorFont)
        {
            sb.DrawString(minorFont, text, pos, Color.White);
        }
    }
}
