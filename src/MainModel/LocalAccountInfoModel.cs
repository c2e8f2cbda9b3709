/*
 * Carries one local account row; AccountInfo holds opaque bytes and may be null.
 */
using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 本地账号信息
    /// </summary>
    public class LocalAccountInfoModel
    {
        public int ID { get; set; }
        public int Account_ID { get; set; }
        public byte[] AccountInfo { get; set; }
    }
}
