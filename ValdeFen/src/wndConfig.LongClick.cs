using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MyCtrlLib;
using PenTouchCommon;
using System.Windows.Threading; //- TIME

using Microsoft.Windows.Controls; //- 숫자 조절(Button Spinner Button)
using System.Web;
using System.Windows.Forms;

namespace ValdeFen
{
    /// <summary>
    /// wndConfig.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndConfig : System.Windows.Window
    {
        /// <summary>
        /// Copies the clicked colour's Tag text in upper case. A null Tag or a clipboard failure
        /// throws, and the catch below ignores it.
        /// </summary>
        private void ColorPicker1_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ContentControl cont_ctrl = sender as ContentControl;
                if (cont_ctrl != null)
                {
                    System.Windows.Clipboard.SetText(cont_ctrl.Tag.ToString().ToUpper());
                }
            }
            catch (Exception ex)
            { }
        }

        //- 시리얼 관련 2초 이상 long click 이벤트
        private void Label_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Records the press time in milliseconds. The timer and the release handler both
            // measure the hold from this value.
            mouseDownTimePT = RegHelperCom.TickMillis32();
            doTimerStart("AA", mouseDownTimePT);
        }
        /// <summary>
        /// The timer is created once and reused. The tag always has the form "fm|time", for example
        /// "AA|123456", and the tick and release handlers check that form.
        /// </summary>
        private void doTimerStart(string fm, int t)
        {
            if (timer_long_click == null)
            {
                timer_long_click = new DispatcherTimer();
                // This TimeSpan constructor takes a count of 100-nanosecond ticks, not
                // milliseconds.
                timer_long_click.Interval = new TimeSpan(GONG2L);
                timer_long_click.Tick += timer_long_click_Tick;
            }
            else timer_long_click.IsEnabled = false;
            timer_long_click.Tag = fm + "|" + t;
            timer_long_click.Start();
        }
        private void timer_long_click_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer_local = sender as DispatcherTimer;
            string tag_info = timer_local.Tag.ToString();
            string[] tags = tag_info.Split('|');
            // After a release the tag is "-1", which splits into a single part, so the next tick
            // lands in the else branch and stops polling. The timer also stops when the window is
            // hidden.
            if (tags.Count() == 2 && this.IsVisible)
            {
                // In a checked block, overflow throws OverflowException. Math.Abs also throws on
                // int.MinValue. Nothing here catches either.
                int gap_time = Math.Abs(checked(Convert.ToInt32(tags[1]) - RegHelperCom.TickMillis32()));
                if (N2000 < gap_time)
                {
                    string fm = tags[0];
                    switch (fm)
                    {
                        case "AA":
                            // A null sender tells the release handler this call came from the
                            // timer, so it skips the hold-time test.
                            Label_MouseLeftButtonUp(null, null);
                            break;
                    }
                    timer_local.Tag = "-1";
                    timer_long_click.Tag = "-1";
                    timer_local.Stop();
                    timer_long_click.Stop();
                }
            }
            else
            {
                timer_local.Stop();
                timer_long_click.Stop();
            }
        }
        private void Label_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (timer_long_click == null) return;
            int tm_cur = RegHelperCom.TickMillis32();
            int gap_time = Math.Abs(checked(tm_cur - mouseDownTimePT));
            string tag_info = timer_long_click.Tag.ToString();
            string[] tags = tag_info.Split('|');
            // Only a tag with two parts counts as a pending press. The timer sets the tag to "-1"
            // once it has fired, so a later real release does not run doLongClick a second time.
            if (2 == tags.Count())
            {
                //- 타이머에서 호출되었거나, 시간 설정값 이상이면 Long Click으로 간주
                if (sender == null || N2000 <= gap_time) doLongClick();
            }
            timer_long_click.Tag = "-1";
        }
        private void doLongClick()
        {
            // An existing serial is never overwritten.
            if (txtAuthSerial.Text == "")
            {
                getSerial();
            }
            timer_long_click.Tag = "-1";
        }
        private void getSerial()
        {
            // The list is decrypted once, and later calls use the cached dictionary. serial_list
            // must be non-null before the first call.
            if (serial_list.Length == 0)
            {
                string org = "EAAAAMPLKV2VVV6mwoywZ6OO+pz6DJdpO/15jNaSNQd5jSi4F+Ry+IvUybm9pGLAdBsvdBmr7jlIvbBh5WNNw3p5FRiQo04y4t799uOfLz92T+BmEuxwhrJEomX/D3y82600wGqHE91r/tLF1sNcgm1I9YtOpEHaX/rcdmZr9DKWVmafiUA19c5lECGdJGelGTRBZqv4maHwW5zYZmr/ZVvl1I7FZnX1FHuPrNaX8wID7aoKCDo18JNwTOb2Bk8BcesF1xakGzcKAWMoR7XjNxjDNosTiy8ZJrdNlM+TPZnp4XE+N7FaWq0TqL6GdqptKEENqEwnVfnjG/oJxj7FuG8rbRYr5rlAxgU7Cc/3gFKGuTE/OK403y/dkV2zcNuPXZxAU0WjfCTHoUQDnVdIpBBZv3hD+q5B5eH8vRIuAS1XqiW0jmcfSQ+0h16UI+/650gH3k4r/Dhmns3uofxU8aWG4Sq89NIo1/JOtYBUhQrzj+DuS3MW4nTHGJDDDZFbQfFOfSR00iCRfayx2d0KLSXdJW5y0mHNFuXSfMoYu9aG9Ee672U73I/up91Mm2AyVT/PtlnL58yXPnPpr2O+En+Weu5apSIt/CQs78rYSr7Z1Y/SRvRdjMONnQD71QWgY2YHrpRRHt3weX/VGAa9Hf2jZ9bCkY8lx6GVU6srGLXlE/+hH1CPR4tEjQt8LUX2eujqoBk/SYBJB22yicB9ACXoJ12dxd78I1aoa6OvlAnE9TS3NiF32JAH6m3MOM+z65DDg5EYiitIMjaQ+vghyxKr2z5FzNwil8kgrvJ6xwCOXYl3zSezBF/4PwEHEOY9KnGOA5KQkx9AxA+3un4LDwd/E9EA7CSUlR1y2cUbQXgIOGNlY+LZvmWc1RrrionSlGjOow6Xn7/1cd1qj+Eya+rXppDGpFpkJWMTfGSNVYZ9BjiMRI7ezdXlRTBC7tgiXd1sQBUJZPaF5WtCKkqNI2nwnS3+eyxfKVKZ1PsRQbDNbTG5wRHjRA71VW8XE8BG2THpooJG01RaK/78/rcYwM+hFL9qBptWrixnoaK09GqK5iyjN9SYhre+WbSFzpe3zqeW49jrhNWwweY3CpX8o4awv0HMW+YVBuymte2QQljwfefNdb/97bVTeK7VCiPgurJfLTzad0GjYvElemWXkRmUr61rg7C1RzAINAsU4KScFyAR7EAXTTR5Iml1SbJ3Jlmjmg9g8Lr6Onpn24yUDsEEKREhLaDpCyXKTWFPxgJ1Tp26b239L1r76GODOqoKRLaPlYlh3DWCCUD9SX79oeerosjtJ+54rQU/rnAA6egIOFK2U6Vz8+STKvtkcCX5ayk4BV1sd1mBe7iafSBeBIA5RxUBHt7ocZNMoE3qytWzA4gVe8llO4XuYHaimjM4/wnwd83AGmWNKyD4ecUrve8L42lUGJGuYcXAXfzNwqBkjzO55PPrwrUWuzoQ5pTHXOrRvnT5EHuU4zZcLoS0R6rM2S9SPROMT4NZkhZVu8TmWuXWr29og+tUO1o9jx7ockGkL9Kr/e5ht77q4vr/tkD4yroX6YoGBHgCWnLEhhPvXR+kjNFtZnc7V9COIXVwOZ3/aScMhx+TW0aGaTr+8PU8CEHKYPC/44Wywqm5uZSSDTX/zVSe6+ZFcfgk62zjUk4TDd/+2wDbO9ewoe3o1zqHNO+r44PJcZ8ZvLpOSKnSOsHDeOCOPLHGhGxJp/LxmzUQKhWwg8F9yaw/EZGDjRH4Q725KSpD+CHVAaUiJSMHCMb/CVjfdRnojwO1Iyk0EQoVMRvMrT2yzIKlEA5+xHGXkLzRxssDpebC5+Ja63brA3LoAjnYfxdCHvjvgCi1FObQGbtWSCf/JmDrCOpjds9lBL0f3CIP8Fmen6Zb/FQatRQRsWWqhyDL8lWW152C5ny+5wFj9mTCTn1wKbP4awrDZh1RJjVm5NBhRRH/BoDO5w7UqRUrUFlvtXSq+kJOorsi94sJyCQHwqRyZ6tcNwWc3MYoGA8XfGzYLx2viPNOoWCR6mxVp9G4UmOUoHDQdLdshQkmwFSmh8Jx71R11bDJiX0xljb376TVCVl252Ginni89vKFlyQPrZkUCjer2WJfH58lsklDXBrFMSh1984yJu6cSUEMszwB73BrvPHrp7j9/QPWPwK8FndL9P6U80eyJz+kcJp5Xj897Qagpg3ZflPDmgDHor+7Ujy1IxZtN8/VP6U+iRt+qDZu2N/N3hID16AjV1TcfMzI73Ep71skXhUnDGWD+GPAWtnUD9Z6CvgAGxKCIVInvWAtU0Ea0GaAGLGllwWOJRuW79Hod4mxtYu6OauQloQ6nd68Dwy6l+czW6TsCocFi1MT9x2MfshoKhYCfup8r8BeCoeIodxpLSJkKDY0tg191VbWfJxxKbPZlN0ZBaI2CJdlVX8xBLWgy2XzZiO0yi5til4OeDayFig9RX0X48ole9LTUG+7znmHjcWf1vTCZOBc+x23j2PIepsCl3+CSno87ckuCT80dHiynpHNXG+GHHLAswhcLggm7G0csNDqHR6QPRYdcVgV6o5rn8N7oJbo28KgyoQDDZ8EkU0NpadfjykdeLMGMiKdwogsuKpRHjmv2bb92nq8xnJEDVrrGCwmIopeatxdhfb5OYQyhS5Vtpa0cAdcVRB4frxtfebMu7fDaS7+HfVXtR1ZJyB+TmU92SCIgfUnrksZYAax5dYf18KvNDJTBUVtxkenmzvDl5eO7W6SpeBxgdjW2ZB6mACzY6agYHdx8OsTZSTEgU7lejrqGhW8BFrIGJdoP5IDk7RkiCv19XPlSUkjZuYTC66GN1W02gfWSc5f4RxUrzZAHUOM1uzPcyIVLW1ImSF+NndjOuOe/mMkQNhKP1cCrrlVwnHXO2aKQ1ZlOr9GAiKs9fWbXDMDpTcPpvHoEDl5iO+LIXD04VVKw3Z7aUP9rlg6l2Uiu+Gdy49kF6XwXnaOz5HPQXpEK3QLc5gEERoXRsoAsKYzgxhMvKY5QeN6PiCV6X+40SqwaKFw1meGJr2y/qnKXcWM79odqluaTJDWk7Kzl53bSFipYEz4eA1nz/iuKrjq6bBrtgcWTXeh5QI2HlF8R5DncIxr3ps6IohGwBDvpJOLVIQNzTzif5kbwjAt8qT2+5uZtjGDvHXzUWEhVWOmmbfdvQGfMBMx7wodvJygEO1KgxFIMKeA8y9C65ZYg7doTt+B8+jKsxtrsAdRPm4vfqYXTeLFkkHopAFTFFmqTl26otlGCiSdTsTKnC+qCspB5t6ClrY8cXA+TgaB5nDCJUGppL2jVUoF2HvLPljSu1r1TA8nuJQU7t+VFUPdeqBdx8YHClYK6PkJaiAw6C1kEjYzq/qk6WDm2kTUTKZvICD2RXYyOMgFoJpI5KYR9yW2s2xUkZvs+I4DkMEP413+GAJ96wLT2H18WrAMLIuPH6rJRDkrQSe9/qYYsYRzT6EP+iKCyqjqDhrQO7WvR2oEzTLqU3dWKQ+t4MWKaePmoFoclx900ONKgRrKFY2A43bNnHMUyjNe1FBHekhcFIbYBw7jCNPGXzMzbTNuE88bQN2ObvfC7LkxmWKcFsluWyuYPPy/UCz0Rl4FF3BcMJR6pmG+6KsywoWeN8GqiGYnc7aRuGJZI+bx+Wd2d7ZPlOssO8/+Yt1O5GgR5OsEoCTPM3zVYEjCVNLMv+E8gLXhKZ8K47e8SKTM/fFNvD5slnggn8OwyrH6eBGPxMe0ATSbwWgG6vWb8GA2tphRIvVKubxDHMLVlbYj8z/QYlUybAoIX3zimRAZgugIkh6CCMHRvpSHS5ZV8VLk9aglre3sP4k8JjC3kzg2ka9E4VP2j1p+r7TNckzyk5waW+Qystkf+ssNRRqIntY55V9jpd39Ua8H2ZviRg==";
                serial_list = UtilCrypto.DecryptStringAES(org, "key");
                dict_serial_list = new Dictionary<string, string>();
                string[] comp_names = serial_list.Split(',');
                for (int i = 0; i < comp_names.Length; i++)
                {
                    // Each comma-separated entry must be "name|serial|code". An entry with fewer
                    // than three parts throws IndexOutOfRangeException, and Add throws on a
                    // duplicate name.
                    string[] serials = comp_names[i].Split('|');
                    dict_serial_list.Add(serials[0], serials[1] + "|" + serials[2]);
                }
            }
            
            string name = CNativeWIN32.GetComputerName(); 
            // The match on the computer name is exact and case-sensitive.
            if (dict_serial_list.ContainsKey(name))
            {
                string[] serials = dict_serial_list[name].Split('|');
                txtAuthSerial.Text = serials[0];
                // Clipboard errors are ignored so the serial still shows in the text box.
                try
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Windows.Clipboard.SetText(serials[1]);
                }catch(Exception ex)
                {
                }
            }
            else
            {
                // With no match, the computer name is shown instead.
                lblInfoserialTop.Content = name;
            }
        }
        private void sliderGrayscaleLevel_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if( this.IsVisible && RegiHelperSrc.Instance.IsFilterGrayscale )
            {
                if (this.Background != null) this.Background = null;
            }
        }
        private void spinGrayscaleLevel_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = (ButtonSpinner)sender;
            double value = 0;
            value = RegiHelperSrc.Instance.GrayscaleLevel;
            // Each step moves by 1 from the stored level, clamped to the range -100 to 200. For
            // example, 200 plus an increase gives 201, which is set back to 200.
            if (e.Direction == SpinDirection.Increase)
            {
                value++;
                if( 200.0 < value) value=200.0;
            }
            else
            {
                value--;
                if( value < -100.0) value = -100.0;
            }
            RegiHelperSrc.Instance.GrayscaleLevel = Convert.ToInt32(value);
        }
        private void sldEMrEraser_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.checkSpinEMREraserDiameter();
        }
    }
}
