/*
 * Checks applyFilter's keep-or-drop decision for single items. A null or default filter keeps any
 * item, and the email flag keeps only Mail. Adding the HTML flag keeps only mails whose HTMLBody
 * is set.
 */
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.SysReader2Helper;
using Xunit;

namespace PelteNor.Tests.Framework
{
    public class ApplyFilterTests
    {
        private static bool Passes(FilterOption filter, GenericMessageItem item)
        {
            // pass starts false, so it ends true only if applyFilter sets it through the ref
            // argument.
            bool pass = false;
            new SysReader2CommanMethods().applyFilter(ref pass, new GetParams { ObjectFilter = filter }, item, MailItemType.IPM_NOTE);
            return pass;
        }

        [Fact]
        public void EmailFilterKeepsMailsAndHtmlFilterKeepsHtmlMails()
        {
            Assert.True(Passes(null, new Mail()));
            Assert.True(Passes(new FilterOption(), new NoteItem()));
            Assert.False(Passes(new FilterOption { bIsEmailFilter = true }, new NoteItem()));
            Assert.True(Passes(new FilterOption { bIsEmailFilter = true }, new Mail()));
            Assert.False(Passes(new FilterOption { bIsEmailFilter = true, bIsHTML = true }, new Mail { Body = "text" }));
            Assert.True(Passes(new FilterOption { bIsEmailFilter = true, bIsHTML = true }, new Mail { HTMLBody = "<p>x</p>" }));
        }
    }
}
