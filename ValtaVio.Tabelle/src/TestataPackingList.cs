/*
 * Represents a packing-list header as a RecordDocumentiIntestati that carries an attached
 * TestataDocumentiUscita2 and has its own ContaRighe overloads.
 */
using System.Data.SqlClient;
using ValtaVio.Tabelle;
using BralaRex.Web;

namespace ValtaVio.Tabelle
{
    public class TestataPackingList : RecordDocumentiIntestati
	{

        #region campi privati

        /// <summary>
        /// Every constructor fills this with a TestataDocumentiUscita2 from its parameterless
        /// constructor. It starts with that class's defaults and receives none of the year, number
        /// or database passed to the packing list.
        /// </summary>
        TestataDocumentiUscita2 _TestataDocumentiUscita2;

        #endregion

        #region Constructors

        public TestataPackingList()
		{
            _TestataDocumentiUscita2 = new TestataDocumentiUscita2();
		}
		
		public TestataPackingList(DatabaseBralarex myDatabase) : base (myDatabase)
		{
            _TestataDocumentiUscita2 = new TestataDocumentiUscita2();
		}
		
		public TestataPackingList(int myanno, int mynumero) : base (myanno, mynumero)
		{
            _TestataDocumentiUscita2 = new TestataDocumentiUscita2();
		}

        public TestataPackingList(int myanno, int mynumero, DatabaseBralarex myDatabase)
            : base(myanno, mynumero, myDatabase)
		{
            _TestataDocumentiUscita2 = new TestataDocumentiUscita2();
		}

        #endregion	
	
        #region campi public

        /// <summary>
        /// The setter replaces the attached header outright; the packing list holds no other
        /// reference to it.
        /// </summary>
        public TestataDocumentiUscita2 TestataDocumentiUscita2
        {
            get { return _TestataDocumentiUscita2; }
            set { _TestataDocumentiUscita2 = value; }
        }

        #endregion

        #region metodi

        public int ContaRighe()
		{
			return 0;
		}
		public int ContaRighe(string[] MyArrayRicerca)
		{
			return 0;
		}
		#endregion	
	}
}
