#region Using Statements
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace BelteRo
{
    /// <summary>
    /// The particle effects of the game, made with the content manager and the
    /// sprite batch that they are to use.
    /// </summary>
    class ParticleSystem
    {
        ContentManager content;
        SpriteBatch spriteBatch;

        public ParticleSystem(ContentManager content, SpriteBatch spriteBatch)
        {
            this.content = content;
            this.spriteBatch = spriteBatch;
        }
    }
}
