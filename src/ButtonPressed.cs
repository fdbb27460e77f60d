/*
 * Turns a held or not-held signal into a single click event. Pressed returns true only on the call
 * where down becomes false after at least one call with down true, and Reset drops a pending press
 * so that the next release is ignored.
 */
namespace OffenseDefense
{
    class ButtonPressed
    {
        bool pd = false;

        public bool Pressed(bool down)
        {
            if(pd)
            {
                if(down == false)
                {
                    pd = false;
                    return true;
                }
                else
                {
                    pd = true;
                }
            }
            else
            {
                if(down)
                {
                    pd = true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resets the press( As it wasn't clicked )
        /// </summary>
        public void Reset()
        {
            pd = false;
        }
    }
}
