/*
 * Gives names to numeric item codes, with some codes carrying two names.
 */
namespace PrinoVex.Recovery.PfcFileReader
{
    /// <summary>
    /// Constants declarations
    /// </summary>
    internal enum ItemType
    {
        unknown = 1,
        Number_Of_Subrecords = 2,
        Holds_Same_MagicPattern_As_Envelop = 3,
        Date_Time = 5,
        From = 6,
        To = 7,
        CC = 8,
        Bcc = 9,
        Subject = 10,
        Mail_From_Outside_Or_Inside_Aol = 15,
        replyTo = 16,
        Recipient_Of_This_Mail = 17,
        Mail_From_Outside_Or_Inside_Aol_2 = 18,
        Count_Of_To_Recipient = 19,
        Count_Of_CC_Recipient = 20,
        Embedded_Picture = 22,
        Date_Time_Of_Mail = 24,
        /// <summary>
        /// At 0, this is the value a new or unset ItemType field holds by default.
        /// </summary>
        ASCII_Text = 0,
        /// <summary>
        /// This shares the value 1 with unknown, so both names compare equal.
        /// </summary>
        Attachment_Name_Length = 1,
        /// <summary>
        /// This shares the value 3 with Holds_Same_MagicPattern_As_Envelop.
        /// </summary>
        Header_Of_Posting = 3,
        Original_From_To = 4,
        /// <summary>
        /// This shares the value 5 with Date_Time.
        /// </summary>
        Header_Of_Mail = 5,
        /// <summary>
        /// Codes from 256 upward do not fit in one byte, unlike the codes 0 to 24 above.
        /// </summary>
        Packed_Contents = 256,
        Data_For_Version_Before_7 = 257,
        End_Of_Data_Version_Before_7 = 260,
        Hyperlink = 270,
        Aol_Html_Tags = 272,
        Picture = 273,
        Files_For_Attachment = 275,
        Aol_Html = 276,
        Files_Name_Of_Embeeded_Binary_Data = 281,
    }
}
