/*
 * Declares one delegate type with the standard sender and EventArgs event-handler signature.
 */
using System;

namespace ValtaVio.Tabelle.Pdm
{
    public delegate void ModificaTabellaPdmDocumenti(object sender, EventArgs e);
}
