/*
 * Event data that names a selected item by its ID and Type.
 */
using System;

namespace HSGameEngine.GameEngine.Control
{
    public class DPSelectedItemEventArgs : EventArgs
    {
        public int ID;
        public int Type;
    }
}
