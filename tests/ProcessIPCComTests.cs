/*
 * Checks SID to account name lookup: the Everyone SID resolves to "Everyone", a malformed string
 * throws ApplicationException, and a well-formed SID with no account throws one with the
 * ACCOUNT_LOOKUP_FAILURE message.
 */
using System;
using Xunit;

namespace NoahDownLoader.Tests
{
    /// <summary>
    /// Runs on stubs/libadvapi32.so where there is no Windows.
    /// </summary>
    public class ProcessIPCComTests
    {
        [Fact]
        public void LooksUpAccountNames()
        {
            Assert.Equal("Everyone", ProcessIPCCom.GetEveryoneSIDName());

            Assert.Throws<ApplicationException>(() => ProcessIPCCom.GetSIDName("not a SID"));

            ApplicationException unknown = Assert.Throws<ApplicationException>(() => ProcessIPCCom.GetSIDName("S-1-5-21-1-2-3-1000"));
            Assert.Equal(ExceptionMessages.ACCOUNT_LOOKUP_FAILURE, unknown.Message);
        }
    }
}
