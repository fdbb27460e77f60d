/*
 * Hidden hazard that damages enemies touching it and never removes itself.
 */
namespace OffenseDefense
{
    class SatanJuice : Building
    {
        const float dmg = 10f;   // 10 dmg / sec

        public override ushort ID
        {
            get { return (ushort)TextureID.juice; }
        }

        public override bool Invisible
        {
            get
            {
                return true;
            }
        }

        public SatanJuice(Dimension2D dim, Microsoft.Xna.Framework.Vector2 pos)
            : base(dim, pos)
        {
        }

        /// <summary>
        /// Damage per call is dmg / Main.FPS, so if this runs once per frame at 60 FPS, each call
        /// deals about 0.167. Only a killed enemy changes the result.
        /// </summary>
        public override BuildingAction OnEnemyEncounter(ref Enemy e)
        {
            if (!e.Attack(dmg / Main.FPS))
                return BuildingAction.None;
            else
                return BuildingAction.KillEnemy;
        }
    }
}
