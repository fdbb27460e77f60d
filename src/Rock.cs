/*
 * Passive blocking building with 1000 starting health and no behaviour beyond Building.
 */
namespace OffenseDefense
{
    class Rock : Building
    {
        public override ushort ID
        {
            get { return (ushort)TextureID.fence; }
        }

        public Rock(Dimension2D dim, Microsoft.Xna.Framework.Vector2 pos)
            : base(dim, pos)
        {
            health = 1000f;
        }
    }
}
