/*
 * Checks how MainWindow, FlyReg and CheckData treat the stored creation date and registration
 * value. A first start writes today's date and runs as a trial. A date 31 days back or 10 days
 * ahead is refused, malformed codes are refused with one message, and a stored registration with
 * no creation date is cleared.
 */
using System;
using _lorlaLor;
using Xunit;

namespace ePhotoMaker.Tests
{
    /// <summary>
    /// The trial and the registration check, on the registry of the run's own home (tests/run).
    /// No test writes a code that passes the check.
    /// </summary>
    public class RegistrationTests
    {
        /// <summary>
        /// The key under which the creation date is stored comes from CheckData.VinciSysDate once
        /// and is shared by every test.
        /// </summary>
        private static readonly int DateKey = CheckData.VinciSysDate();

        /// <summary>
        /// Runs body with the creation date set to date ("" for none), then puts the stored
        /// registration values back.
        /// </summary>
        private static void WithCreationDate(string date, Action body)
        {
            string saved = CheckData.ReadRestry(DateKey), reg = CheckData.ReadRestry(CheckData.TrialVersion());
            try
            {
                // An empty string clears the date. Any other value is stored through EncodingData,
                // which DecodingData turns back into yyyyMMdd.
                CheckData.WriteRestry(DateKey, date == "" ? "" : CheckData.EncodingData(date));
                body();
            }
            finally
            {
                // Restoring inside finally also covers a failed assertion in body, so later tests
                // see the values as before.
                CheckData.WriteRestry(DateKey, saved);
                CheckData.WriteRestry(CheckData.TrialVersion(), reg);
            }
        }

        [Fact]
        public void FirstStartRecordsTheDateAndRunsAsTrial()
        {
            WithCreationDate("", () => Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), CheckData.DecodingData(CheckData.ReadRestry(DateKey)));
                    // A fresh start shows 30 remaining days at the end of the window title.
                    Assert.EndsWith("试用版，还剩 30 天", window.Text);
                    Assert.False(new FlyReg().IsReg());
                }
            }));
        }

        [Fact]
        public void StartRefusesOnceTheTrialIsOver()
        {
            // Thirty-one days back is one day past the 30-day trial.
            WithCreationDate(DateTime.Now.AddDays(-31).ToString("yyyyMMdd"), () => Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    Assert.False(window.CheckRegistration());
                    Assert.Equal("试用期已过，无法继续使用", FlyReg.ErrorMeg);
                    Assert.True(new FlyReg().IsPassFreeDate());
                    Assert.False(window.RegisterCode("ABCDEFGHIJKLMNOPQRSTUVWX"));
                }
            }));
        }

        [Fact]
        public void StartRefusesADateAheadOfToday()
        {
            // A creation date in the future is refused the same way as an expired trial, with the
            // same message.
            WithCreationDate(DateTime.Now.AddDays(10).ToString("yyyyMMdd"), () => Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    Assert.False(window.CheckRegistration());
                    Assert.Equal("试用期已过，无法继续使用", FlyReg.ErrorMeg);
                }
            }));
        }

        [Fact]
        public void RegisterRefusesWrongEmptyOrShortCodes()
        {
            WithCreationDate(DateTime.Now.ToString("yyyyMMdd"), () => Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    string name = new FlyReg().getusername();
                    // The codes are empty text, unencoded text, the encoded user name plus "0000",
                    // and plus "0000ABCDEF12". Each must fail with the same message.
                    foreach (string code in new string[] { "", "not a code", CheckData.EncodingData(name + "0000"), CheckData.EncodingData(name + "0000ABCDEF12") })
                    {
                        Assert.False(window.RegisterCode(code));
                        Assert.Equal("注册码错误", FlyReg.ErrorMeg);
                    }
                    Assert.False(new FlyReg().IsReg());
                }
            }));
        }

        [Fact]
        public void CheckRegCodeWithoutCreationDateClearsTheRegistration()
        {
            WithCreationDate("", () =>
            {
                // A registration value is present while the creation date is blank. CheckRegCode
                // returns false, sets ErrorMeg and empties the stored registration.
                CheckData.WriteRestry(CheckData.TrialVersion(), CheckData.EncodingData("ABCDEF1200"));
                Assert.False(new FlyReg().CheckRegCode("QUJD"));
                Assert.Equal("曙光PPT制作大师", FlyReg.ErrorMeg);
                Assert.Equal("", CheckData.ReadRestry(CheckData.TrialVersion()));
            });
        }

        [Fact]
        public void RegDaysWithNoDataAreTheTrialLength()
        {
            WithCreationDate("", () =>
            {
                new FlyReg().clearreg();
                // With no creation date and the registration cleared, getregdays reports the full
                // 30 days.
                Assert.Equal(30, new FlyReg().getregdays());
            });
        }
    }
}
