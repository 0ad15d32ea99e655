/*
 * Passes one changed value to event handlers: each EventArgs type holds an int, string or bool set
 * at construction and exposed read-only.
 */
using System;

namespace Bralarex.UserControls.Cs
{
    public class CambiaInteroEventArgs : EventArgs
    {
        private int valore;
        public CambiaInteroEventArgs(int value) { valore = value; }
        public int Valore { get { return valore; } }
    }

    public class CambiaStringaEventArgs : EventArgs
    {
        private string valore;
        public CambiaStringaEventArgs(string value) { valore = value; }
        public string Valore { get { return valore; } }
    }
    public class CambiaBoleanoEventArgs : EventArgs
    {
        private bool bValore;
        public CambiaBoleanoEventArgs(bool value) { bValore = value; }
        public bool Valore { get { return bValore; } }
    }

    /// <summary>
    /// All three delegates take plain EventArgs, so a handler must cast e to the matching args type
    /// to read Valore.
    /// </summary>
    public delegate void CambiaBoleano(object sender, EventArgs e);
    public delegate void CambiaIntero(object sender, EventArgs e);
    public delegate void CambiaStringa(object sender, EventArgs e);
}
