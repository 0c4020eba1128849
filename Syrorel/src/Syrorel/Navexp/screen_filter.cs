/*
 * Carries the export selection to ExportDataprovider.GetData. GetData passes DateFilterActiv, the
 * date range, the SzlaSzam range and Ev to the header procedure, and all of these except Ev to the
 * item procedure. The filtering itself happens inside those procedures.
 */
using System;

namespace Syrorel.Navexp
{
    public class screen_filter
    {

		private bool _DateFilterActiv;
		public bool DateFilterActiv
		{
			get { return _DateFilterActiv; }
			set { _DateFilterActiv = value; }
		}

		private DateTime _StartDate;
	    public DateTime StartDate
	    {
		    get { return _StartDate; }
		    set { _StartDate = value; }
	    }

	    private DateTime _EndDate;
	    public DateTime EndDate
	    {
		    get { return _EndDate; }
		    set { _EndDate = value; }
	    }

		/// <summary>
		/// This value is also copied into ExportViewModel. When it is blank, XMLGenerator fills it
		/// from the first exported Szamla.
		/// </summary>
		private string _StartSzlaSzam;
	    public string StartSzlaSzam
	    {
		    get { return _StartSzlaSzam; }
		    set { _StartSzlaSzam = value; }
	    }

	    private string _EndSzlaSzam;
	    public string EndSzlaSzam
	    {
		    get { return _EndSzlaSzam; }
		    set { _EndSzlaSzam = value; }
	    }

	    private int _Ev;
	    public int Ev
	    {
		    get { return _Ev; }
		    set { _Ev = value; }
	    }
        private bool _RemoveEmptyNodes;
        public bool RemoveEmptyNodes
        {
            get { return _RemoveEmptyNodes; }
            set { _RemoveEmptyNodes = value; }
        }

        private bool _PartnerCheck;
        public bool PartnerCheck
        {
            get { return _PartnerCheck; }
            set { _PartnerCheck = value; }
        }



    }
}
