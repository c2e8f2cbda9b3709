/*
 * Carries one card row: CarteID and its raw bytes, passed through unchanged.
 */
using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 名片
    /// </summary>
    public class CarteInfoModel
    {
        public int CarteID { get; set; }
        public byte[] Carte { get; set; }
    }
}
