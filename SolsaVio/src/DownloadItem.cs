/*
 * Models one download row for display: title, description, icons, a lifecycle state and progress
 * numbers. Progress values live in local fields until an IDownloadState is attached. From then on
 * every progress getter and setter goes to that object, and the step methods require it.
 */
namespace SolsaVio
{
	using System.Drawing;


	public class DownloadItem
	{
        
        /// <summary>
        /// When this is null, Step, Value, Minimum and Maximum use the local fields. Once it is set
        /// the local fields are neither read nor copied, so values stored earlier are not carried
        /// over to the state.
        /// </summary>
        private IDownloadState _DownloadState;
		private string _guid = string.Empty;

		private DownloadItemState _downloadItemState;

		private string _downloadTitle;
		private string _downloadDesc;
		private Image _downloadIcon;
        private Image _downloadCompleteIcon;

		private int _step;
		private int _value;
		
		private int _minimum;
		/// <summary>
		/// Gives a default range of 0 to 100 while no download state is attached.
		/// </summary>
		private int _maximum=100;

		private object _item;

		public DownloadItem()
		{
			this._downloadItemState = DownloadItemState.New;
		}

		public object Item
		{
			get{return _item;}
			set{_item = value;}
		}


		public string Guid
		{
			get{return _guid;}
			set{_guid = value;}
		}

		public IDownloadState DownloadState
		{
			get{return _DownloadState;}
			set{_DownloadState = value;}
		}

        public DownloadItemState DownloadItemState
		{
			get{return _downloadItemState;}
			set{
                // Assigning the current state again leaves the field untouched.
                if(value == _downloadItemState)
                    return;
               
                _downloadItemState = value;
            }
		}


		public int Step
		{
			get
			{
				if(_DownloadState == null)
					return _step;

				return _DownloadState.Step;
			}
			set
			{
				if(_DownloadState == null)
				{
					_step = value;
					return;
				}
				
				_DownloadState.Step = value;
			}
		}

		public int Value
		{
			get
			{
				if(_DownloadState == null)
					return _value;

				return _DownloadState.Value;
			}
			set
			{
				if(_DownloadState == null)
				{
					_value = value;
					return;
				}
				
				_DownloadState.Value = value;
			}
		}

		public int Minimum
		{
			get
			{
				if(_DownloadState == null)
					return _minimum;

				return _DownloadState.Minimum;
			}
			set
			{
				if(_DownloadState == null)
				{
					_minimum = value;
					return;
				}
				
				_DownloadState.Minimum = value;
			}
		}

		public int Maximum
		{
			get
			{
				if(_DownloadState == null)
					return _maximum;

				return _DownloadState.Maximum;
			}
			set
			{
				if(_DownloadState == null)
				{
					_maximum = value;
					return;
				}
				
				_DownloadState.Maximum = value;
			}
		}

        ///Gets or sets the icon.

		public Image DownloadIcon
		{
			get{return _downloadIcon;}
			set{_downloadIcon = value;}
		}

		public string DownloadTitle
		{
			get{return _downloadTitle;}
			set{_downloadTitle = value;}
		}

		public string DownloadDesc
		{
			get{return _downloadDesc;}
			set{_downloadDesc = value;}
		}

        public Image DownloadCompleteIcon
        {
            get { return _downloadCompleteIcon; }
            set { _downloadCompleteIcon = value; }
        }



		/// <summary>
		/// Increment, PerformStep and UpdateState call the attached state directly, so
		/// DownloadState must be assigned before any of them is used.
		/// </summary>
		public void Increment(int v)
		{
			this._DownloadState.Increment(v);
		}

		public void PerformStep()
		{
			this._DownloadState.PerformStep();
		}

		public void UpdateState()
		{
			this._DownloadState.UpdateState();
		}
	}
}
