/*
 * Decides whether the application may run by checking a stored key, and renders that key's status
 * as an HTML fragment for a settings page. ContinuePage accepts a key in one of several ways,
 * tried in order. First, a cached "true" from Application.GetApplication. Then a free-version
 * marker. Then a key containing either host key. Last, a key longer than 29 characters that
 * decrypts, using the host IP with its dots removed, into a date still ahead. ViewVelbeVioKey
 * reads the same stored key and works out the days or hours left for encrypted keys. For any other
 * key it asks ContinuePage.
 */
using System;
using System.Net.Sockets;
using Base.Fun;
namespace Base.PassKey
{
    /// <summary>
    /// 密钥类
    /// </summary>
    public class Key
    {
        public static Boolean ContinuePage()
        {
            Boolean ReturnValue = false;
            String mKey = "";
            String mKey_New = "";
            // A cached "true" skips every other check. It is written only on the host-key match
            // below, so the free-version and date paths run in full on each call.
            mKey = Application.GetApplication("VelbeVio_RunKey");

            if (mKey.Equals("true", StringComparison.CurrentCultureIgnoreCase))
            {
                ReturnValue = true;
            }else{
                // The key itself comes from fun.getapp through GetVelbeVioKey. An empty key leaves
                // the result false.
                String strKey = GetVelbeVioKey();
                if (strKey.Length > 0)
                {
                    if (strKey.Equals("free version", StringComparison.CurrentCultureIgnoreCase))
                    {
                        ReturnValue = true;
                    }
                    else
                    {
                        mKey = fun.GetHostKey();
                        mKey_New = fun.NewGetHostKey();

                        // Contains, not Equals, so one stored key can carry several host keys and
                        // still match this machine.
                        if (strKey.Contains(mKey) || strKey.Contains(mKey_New))
                        {
                            ReturnValue = true;
                            Application.AddApplication("VelbeVio_RunKey", "true");
                        }
                        else
                        {
                            // Any exception from decrypting or parsing is swallowed, leaving the
                            // result false.
                            try
                            {
                                // A key of 29 characters or fewer that missed the host match is
                                // rejected without any decrypt attempt.
                                if (strKey.Length > 29)
                                {
                                    // The decryption key is the host IP with its dots stripped.
                                    // The decrypted text must then parse as a date.
                                    strKey = Base.Fun.Encrypt.Decrypt3DES(strKey, fun.GetHostIp().Replace(".", ""));

                                    if (fun.IsDate(strKey))
                                    {
                                        // TimeBad(now, expiry) is true only when now minus expiry
                                        // is negative, so the key passes only while the decrypted
                                        // date is still ahead.
                                        if (Time.Time.TimeBad(DateTime.Now, DateTime.Parse(strKey)))
                                        {
                                            ReturnValue = true;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }

            return ReturnValue;
        }

        /// <summary>
        /// Reads the raw stored key. ContinuePage and ViewVelbeVioKey both go through here.
        /// </summary>
        public static String GetVelbeVioKey()
        {
            return fun.getapp("VelbeVio_RunKey");
        }

        /// <summary>
        /// Returns an HTML status fragment. Every branch except the commercially authorized one
        /// appends a link that calls GridModiy to add or edit the key.
        /// </summary>
        public static String ViewVelbeVioKey()
        {
            String ReturnValue = GetVelbeVioKey();
            // An exception anywhere below is swallowed, and ReturnValue is returned as it stood at
            // that point.
            try
            {
                if (ReturnValue.Length > 0)
                {
                    if (ReturnValue.Equals("free version", StringComparison.CurrentCultureIgnoreCase))
                    {
                        //非商业免费版
                        ReturnValue = "非商业免费版&nbsp;&nbsp;<a href=\"#\" onclick=\"GridModiy('1', 'System/SiteInfo/Lists.aspx','添加授权密钥', 'System/SiteInfo/Lists.aspx?action=save', 400, 85, 'WebInfoKeyName');return false;\">添加授权密钥</a>";
                    }
                    else if (ReturnValue.Length > 29 && !ReturnValue.Contains("-"))
                    {
                        // Only keys longer than 29 characters with no hyphen are read as encrypted
                        // expiry dates. Other non-empty keys fall to ContinuePage below.
                        String TMP = "";

                        try
                        {
                            TMP = Base.Fun.Encrypt.Decrypt3DES(ReturnValue, fun.GetHostIp().Replace(".", ""));
                        }
                        catch (Exception)
                        {
                            // A failed decrypt sets the expired text directly. That text is not a
                            // date, so the remaining-time block is skipped and the text is kept.
                            TMP = "<font color=\"red\">已到期</font>";
                        }

                        if (fun.IsDate(TMP))
                        {
                            int I;
                            int I2;
                            DateTime datNow = DateTime.Now;
                            // Whole days from now to expiry, rounded by the "#00" format inside
                            // TimeBad. For example, 2.6 days left shows as 3.
                            I = Time.Time.TimeBad(datNow.ToString(), TMP, "天");

                            if (I > 0)
                            {
                                TMP = "剩余：<font color=\"blue\">" + I.ToString() + "</font>天";
                            }
                            else if (I == 0)
                            {
                                // When the days round to zero, the hours left decide between an
                                // hours message and expired. For example, 5.4 hours left rounds to
                                // 5 and shows 5 hours.
                                I2 = Time.Time.TimeBad(DateTime.Now.ToString(), TMP, "时");
                                if (I2 > 0)
                                {
                                    TMP = "剩余：<font color=\"blue\">" + I2 + "</font>小时";
                                }
                                else
                                {
                                    TMP = "<font color=\"red\">已到期</font>";
                                }
                            }
                            else
                            {
                                TMP = "<font color=\"red\">已到期</font>";
                            }
                        }

                        // Whatever TMP ends as gets the edit link appended: days, hours, expired,
                        // or the decrypted text when it is not a date.
                        ReturnValue = TMP + "&nbsp;&nbsp;<a href=\"#\" onclick=\"GridModiy('1', 'System/SiteInfo/Lists.aspx','修改密钥', 'System/SiteInfo/Lists.aspx?action=save', 400, 85, 'WebInfoKeyName');return false;\">修改密钥</a>";
                    }
                    else if (!ContinuePage())
                    {
                        //密钥错误
                        ReturnValue = "密钥错误&nbsp;&nbsp;<a href=\"#\" onclick=\"GridModiy('1', 'System/SiteInfo/Lists.aspx','修改密钥', 'System/SiteInfo/Lists.aspx?action=save', 400, 85, 'WebInfoKeyName');return false;\">修改密钥</a>";
                    }
                    else
                    {
                        //已经批量授权
                        ReturnValue = "已商业授权";
                    }
                }
                else
                {
                    //没有密钥
                    ReturnValue = "没有密钥&nbsp;&nbsp;<a href=\"#\" onclick=\"GridModiy('1', 'System/SiteInfo/Lists.aspx','添加授权密钥', 'System/SiteInfo/Lists.aspx?action=save', 400, 85, 'WebInfoKeyName');return false;\">添加授权密钥</a>";
                }
            }
            catch (Exception) { }

            return ReturnValue;
        }
    }
}
