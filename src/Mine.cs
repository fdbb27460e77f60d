/*
 * Hidden one-shot trap: an enemy that touches it takes 50 damage, and the mine asks to be removed.
 */
namespace OffenseDefense
{
    class Mine : Building
    {
        private const byte dmg = 50;

        public override ushort ID
        {
            get { return (ushort)TextureID.mine; }
        }

        public override bool Invisible
        {
            get
            {
                return true;
            }
        }

        public Mine(Dimension2D dim, Microsoft.Xna.Framework.Vector2 pos)
            : base(dim, pos)
        {
        }

        /// <summary>
        /// The outcome follows e.Attack's result: false leaves the enemy in play, while true also
        /// reports the enemy for removal.
        /// </summary>
        public override BuildingAction OnEnemyEncounter(ref Enemy e)
        {
            Sound.PlayRandom("kaboom");
            if(!e.Attack(dmg))
                return BuildingAction.SelfDestruct;
            else
                return BuildingAction.BothSelfDestructAndKillEnemy;
        }
    }
}
