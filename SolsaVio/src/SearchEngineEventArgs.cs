/*
 * Event data for a search: the engine's URL and name plus the search words. Each starts as an
 * empty string rather than null and can be set freely.
 */
using System;

namespace SolsaVio
{
	using EventArgs = System.EventArgs;

	public class SearchEngineEventArgs : System.EventArgs
	{
		private string _engineUrl = string.Empty;
		private string _engineName = string.Empty;
		private string _words = string.Empty;

		public SearchEngineEventArgs()
		{
		}

		public string EngineUrl
		{
			get{return this._engineUrl;}
			set{this._engineUrl = value;}
		}

		public string EngineName
		{
			get{return this._engineName;}
			set{this._engineName = value;}
		}

		public string Words
		{
			get{return this._words;}
			set{this._words = value;}
		}
	}
}
