/*
 * Clicks each main-menu button's handler and checks that it opens exactly one modal window, of the
 * expected form type; the callback records and closes each window so the click can return.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace MIP_Core_Tool.Tests
{
    public class MainMenuTests
    {
        [Fact]
        public void EachButtonOpensItsScreenModally()
        {
            frmMain frm = new frmMain();
            foreach (var button in new[] {
                Tuple.Create("btnCoreFeed_Click", typeof(frmCoreFeed)),
                Tuple.Create("btnCoreReconcilation_Click", typeof(frmCoreReconciliation)),
                Tuple.Create("btnSetup_Click", typeof(frmSetup)) })
            {
                List<Type> opened = new List<Type>();
                Ui.Run(() => Ui.Click(frm, button.Item1), f => { opened.Add(f.GetType()); f.Close(); });
                Assert.Equal(new[] { button.Item2 }, opened);
            }
        }
    }
}
