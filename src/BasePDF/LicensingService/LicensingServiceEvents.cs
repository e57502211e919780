/*
 * Carries the results of asynchronous licensing-service calls to their completion handlers.
 * InitiateDeactivationProcess gets event args that keep the raw result array and return its first
 * item as a long. FinalizeDeactivationProcess's handler takes plain AsyncCompletedEventArgs, so it
 * gets no result value.
 */
#pragma warning disable 1591

namespace BasePDF.LicensingService {
    using System;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public delegate void InitiateDeactivationProcessCompletedEventHandler(object sender, InitiateDeactivationProcessCompletedEventArgs e);
    
    /// <remarks/>
    public partial class InitiateDeactivationProcessCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InitiateDeactivationProcessCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public long Result {
            get {
                // Throws for a failed or cancelled call before results is read, because results[0]
                // need not hold a long then.
                this.RaiseExceptionIfNecessary();
                return ((long)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void FinalizeDeactivationProcessCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}

#pragma warning restore 1591
