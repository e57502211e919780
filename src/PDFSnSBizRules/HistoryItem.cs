/*
 * Holds one history record: when the operation ran, who signed, which file, what was done, and
 * whether it worked. History maps Action to "Sign", "Seal" or "Sign and Seal", and Status to
 * "Successful" or "Failure", in the XML file.
 */
using System;

namespace PDFSnSBizRules
{
	public class HistoryItem
	{
		/// <summary>
		/// A new item defaults to Sign and Success, the zero values, until set.
		/// </summary>
		public enum PDFSnSAction
		{
			Sign = 0,
			Seal,
			SignAndSeal
		}

		public enum PDFSnSActionStatus
		{
			Success = 0,
			Failure
		}

		#region Private Data Members
		private DateTime	_OpreationTime;
		private String		_SignerName;
		private String		_FileName;
		private String		_FilePath;
		private PDFSnSAction _Action;
		private PDFSnSActionStatus	_Status;
		#endregion

		#region Public Properties
		public DateTime OperationTime
		{
			get
			{
				return _OpreationTime;
			}

			set
			{
				_OpreationTime = value;
			}
		}

		public String SignerName
		{
			get
			{
				return _SignerName;
			}

			set
			{
				_SignerName = value;
			}
		}

		public String FileName
		{
			get
			{
				return _FileName;
			}

			set
			{
				_FileName = value;
			}
		}

		public String FilePath
		{
			get
			{
				return _FilePath;
			}

			set
			{
				_FilePath = value;
			}
		}

		public PDFSnSAction Action
		{
			get
			{
				return _Action;
			}

			set
			{
				_Action = value;
			}
		}

		public PDFSnSActionStatus Status
		{
			get
			{
				return _Status;
			}

			set
			{
				_Status = value;
			}
		}
		#endregion
	}
}
