/*
 * Edge detector for keys. Pressed returns true on the first call with down true, and again only
 * after down has been false; ButtonPressed, by contrast, fires on release.
 */
namespace OffenseDefense
{
    class KeyPressed
    {
        bool pd = false;

        public bool Pressed(bool down)
        {
            if(down)
            {
                if(!pd)
                {
                    pd = true;
                    return true;
                }
                pd = true;
            }
            else
            {
                if(pd)
                {
                    pd = false;
                }
            }

            return false;
        }
    }
}
