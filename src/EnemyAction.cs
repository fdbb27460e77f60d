/*
 * The outcomes an enemy's building attack can report. The combined case is its own value, 4,
 * rather than 1 plus 2.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace OffenseDefense
{
    enum EnemyAction
    {
        None = 0,
        DestroyBuilding = 1,
        Suicide = 0x2,
        BothSuicideAndDestroyBuilding = 4
    }
}
