namespace RALNEVAN.Campaign.Library
{
	/// <summary>
	/// Summary for Constants class.
	/// 
	/// Description	:	Hardcoded constants,product name,urls etc are declared in this
	///					module. Make sure this module is called the very first time for
	///					initializing constants from other modules
	/// 
	/// </summary>
	public class Constants
	{
		#region "Constants"
		/// <summary>
		/// Const values are compiled into every assembly that uses them, so a change here only
		/// reaches callers after they are rebuilt.
		/// </summary>
		public const string ProductName = "MailInfinite";
		/// <summary>
		/// Kept separate from ProductName and shorter than it; code that needs a short process
		/// identifier reads this one.
		/// </summary>
		public const string ProcessName = "HVMMI";						//RALNEVAN Mail Infinite
		public const string VersionInfo	= "0.5.0.0";
		public const string ProductURL	= "http://products.vendor.example";		
		public const string FeedbackURL	= "http://www.vendor.example/ContactUs.aspx";	
		public const string PurchaseURL	= "http://products.vendor.example/ProdOrder.aspx";
		public const string ManualURL	= "http://products.vendor.example/ProdDownload.aspx";
		public const string TestEmail	= "test@vendor.example";
		#endregion
	}
}
