/*
 * Carries the results of asynchronous upgrade-service calls to their completion handlers.
 * HasUpgrade and FinalizeUpgrade each get event args that keep the raw result array and return its
 * first item as a bool. Reading Result first throws for any error or cancellation that the base
 * class recorded.
 */
#pragma warning disable 1591

namespace BasePDF.UpgradeService {
    using System;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public delegate void HasUpgradeCompletedEventHandler(object sender, HasUpgradeCompletedEventArgs e);
    
    /// <remarks/>
    public partial class HasUpgradeCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal HasUpgradeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                // A failed or cancelled call throws here instead of casting results[0], which then
                // need not hold a bool.
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void FinalizeUpgradeCompletedEventHandler(object sender, FinalizeUpgradeCompletedEventArgs e);
    
    /// <remarks/>
    public partial class FinalizeUpgradeCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal FinalizeUpgradeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                // Same guard as HasUpgrade's Result: an error or a cancellation throws before
                // results[0] is cast.
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
