/*
 * A fading ghost left where something died. A shadow texture is built from either an existing
 * texture or raw pixels. Each Update lowers alpha linearly over 2000 ms, and Update returns true
 * once that time has passed, so the owner knows to drop it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class DeathShadow
    {
        private const ushort DEATH_TIME = 2000; // 2 seconds of death transparency

        Vector2 pos;
        Color clr = Color.White;
        Texture2D tex;
        float time;

        public DeathShadow(Vector2 position, Texture2D oldTex)
        {
            pos = position;
            tex = Sprite.GenerateDeathShadow(oldTex);
        }
        
        public DeathShadow(Vector2 position, Color[] pixels, int width, int height, GraphicsDevice dev)
        {
            pos = position;
            tex = Sprite.GenerateDeathShadow(pixels, width, height, dev);
        }

        public bool Update(float deltaTime)
        {
            // The expiry check comes first, so the call that crosses 2000 ms still returns false
            // and draws once more.
            if (time >= DEATH_TIME) return true;
            // Alpha fades from 255 to 0 as time goes from 0 to DEATH_TIME.
            clr.A = (byte)((1 - time / DEATH_TIME) * 255);
            // Time advances after the alpha is set, so the first Update gives 255; at 500 ms,
            // alpha is 0.75 × 255, truncated to 191.
            time += deltaTime;
            return false;
        }

        public void Draw(SpriteBatch sb)
        {
            sb.Draw(tex, pos, clr);
        }
    }
}
