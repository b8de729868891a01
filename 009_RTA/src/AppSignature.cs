namespace RTA;

/// <summary>
/// Application identity strings shown in the title bar and about page.
/// </summary>
public static class AppSignature
{
   public static string AppName   = "Release Transmitter Manager";
   public static string AppVersion = "V1.1";
   public static string Website    = "https://www.devicemaker.example/";
   public static string SupportMail = "support@devicemaker.example";
   public static string Synenex  = "Sample Instruments GmbH";
   /// <summary>
   /// Built once from Synenex at type load; changing Synenex later does not update this text.
   /// </summary>
   public static string Copyright  = "Copyright by " + Synenex;
}
