/*
 * An animated melee enemy whose building attack alternates sounds. The first hit on a building
 * plays a moo and later hits play a stab. Destroying a building re-arms the moo for the next one.
 * The override sets justAttacked itself because it never calls the base attack, so AnimatedEnemy
 * still shows the attack frame on its next Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    class AlienCow : AnimatedEnemy
    {
        public override ushort ID { get { return (ushort)TextureID.cow; } }

        public override float Damage { get { return 7.5f; } }
        public override float StartingHealth { get { return 50f; } }
        public override float SpeedPerMillisecond { get { return 0.13f; } }
        public override ushort AttackInterval { get { return 850; } }
        public override ushort Money { get { return 50; } }
        protected override float FrameTime { get { return 500; } }
        /// <summary>
        /// True until the first attack after spawning, or after a destroyed building; it picks the
        /// moo sound once per building.
        /// </summary>
        private bool mow = true;

        public AlienCow(Dimension2D dim, Vector2 pos)
            :
            base(dim, pos)
        {
        }

        public override EnemyAction AttackBuilding(ref Building b)
        {
            if (mow)
            {
                mow = false;
                Sound.PlayRandom("mooow");
            }
            else
            {
                Sound.PlayRandom("stab");
            }
            justAttacked = true;
            // A kill resets mow so the next building starts with a moo; a surviving building
            // yields no action.
            if (b.Attack(Damage)) { mow = true; return EnemyAction.DestroyBuilding; }
            return EnemyAction.None;
        }
    }
}
