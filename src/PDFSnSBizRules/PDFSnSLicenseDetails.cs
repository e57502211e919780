namespace PDFSnSBizRules
{
	/// <summary>
	/// This class encapsulates license information.  It is a data transfer object.  
    /// We use this class for communication between UI Layer and Biz Layer.
	/// </summary>
	public class PDFSnSLicenseDetails
	{
        /// <summary>
        /// Defaults to the enum's zero value until a caller sets it.
        /// </summary>
        private PDFSnSLicenseStatus licenseStatus;

        /// <summary>
        /// Execution count limit
        /// </summary>
        private int executionLimit;

        /// <summary>
        /// #executions performed so far
        /// </summary>
        private int exceutionPerformed = 0;
        
        /// <summary>
        /// Message text for the UI layer to show. Null until set.
        /// </summary>
        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
        
        /// <summary>
        /// Starts at zero. Nothing here checks it against ExecutionLimit; callers compare the two.
        /// </summary>
        public int ExceutionPerformed
        {
            get { return exceutionPerformed; }
            set { exceutionPerformed = value; }
        }

        /// <summary>
        /// Stays zero until set.
        /// </summary>
        public int ExecutionLimit
        {
            get { return executionLimit; }
            set { executionLimit = value; }
        }

        public PDFSnSLicenseStatus LicenseStatus
        {
            get { return licenseStatus; }
            set { licenseStatus = value; }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="PDFSnSBizRules.PDFSnSLicenseDetails"/> class.
        /// </summary>
        public PDFSnSLicenseDetails()        
        {
            
        }


    }
}
