/*
 * A fast enemy that explodes on contact. Its attack plays an explosion sound, deals 100 damage and
 * always reports its own death. It also reports the building destroyed when the blast brings the
 * building to zero. It never sets justAttacked, so no attack frame is shown.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class BombMan : AnimatedEnemy
    {
        public override ushort ID { get { return (ushort)TextureID.bomb; } }

        public override float Damage { get { return 100f; } }
        public override float StartingHealth { get { return 30f; } }
        public override float SpeedPerMillisecond { get { return 0.32f; } }
        public override ushort AttackInterval { get { return 1; } }
        public override ushort Money { get { return 125; } }
        protected override float FrameTime { get { return 400; } }

        public BombMan(Dimension2D dim, Vector2 pos)
            :
            base(dim, pos)
        {
        }

        public override EnemyAction AttackBuilding(ref Building b)
        {
            Sound.PlayRandom("kaboom");
            // A building that survives the blast still costs the bomber its life.
            if (!b.Attack(Damage)) return EnemyAction.Suicide;
            return EnemyAction.BothSuicideAndDestroyBuilding;
        }
    }
}
