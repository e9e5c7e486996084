namespace RALNEVAN.Campaign
{
	/// <summary>
	/// Messages class holds messages (string constants) displayed to the user.
	/// </summary>
	public class Messages
	{
		/// <summary>
		/// These are static fields, not consts, so they are read at run time. Title is used as the
		/// caption of message boxes.
		/// </summary>
		public static string Title = "MailInfinite";
		public static string DeleteFolderPrompt = "Are you sure you want to remove the folder and all its contents?";
		public static string DeleteTemplatePrompt = "Are you sure you want to remove the template?";
		public static string ProvideFromAddress = "Please specify sender address in the 'From' box.";
		public static string ProvideToAddress = "Please specifiy at least one recipient address in the 'To' box.";
		public static string SelectToAddress = "Please select 'To' Address from 'Fields' list";
		public static string EmailSentSimpleMode = "Your message has been sent.";
		public static string EmailFailSimpleMode = "Your message could not be sent.";
		public static string BlankInput = "Blank value. Please specify valid name.";
		public static string InvalidInput = "The name contains invalid characters. Please specify valid name.";
		/// <summary>
		/// The 255-character and 3000-message limits in these texts are only wording; the checks
		/// that show these messages must use the same numbers.
		/// </summary>
		public static string InputExceeds = "The specify name exceeds maximum 255 characters limit. Please specify name within the range.";
		public static string TestMailSent = "Test mail sent successfully.";
		public static string TestMailFailed = "Test mail could not be sent.";
		public static string SelectAtLeastOne = "No messages selected. Please select at least one message.";
		public static string ErrorSendingSomeMsgs = "One or more messages could not be sent. Try sending them again.";
		public static string LimitExceeds = "Since you are using evaluation version, you can send upto 3000 messages only.";
		public static string RegistryTemporing = "The program has detected damage to the contents of registry. It will cease to function. Please contact RALNEVAN Solutions for more information.";
		public static string FolderExists = "A folder with the name you specified already exists. Please specify a different folder name.";
		/// <summary>
		/// FolderExists and TemplateExists are shown by MailTemplateManager when a new name
		/// collides with either kind of entry.
		/// </summary>
		public static string TemplateExists = "A template with the name you specified already exists. Please specify a different template name.";
		public static string InvalidEmailAddress = "Invalid email format. Please enter valid sender address in 'Default From Address' box.";
	}
}
