/*
 * Reads the SQLite MCC_REGION table and maps its rows to RegionModel objects. Each row links to
 * another through PARENT_ID and carries a LEVEL. Only reads are offered: one region by REGION_ID,
 * or a list filtered by a caller-supplied SQL condition, both bound through ReaderBind.
 */
using System;
using System.Collections.Generic;
using Solredex.CC.DigitalHelper;
using System.Data;
using Solredex.CC.MainModel;

namespace Solredex.CC.MainService
{
    public class RegionDAL
    {
        private Solredex.CC.SQLite.SQLiteProvider m_SqlProvider;

        public RegionDAL(string path)
        {
            m_SqlProvider = new Solredex.CC.SQLite.SQLiteProvider("Data Source=" + path + ";FailIfMissing=false; ");
        }
        
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Solredex.CC.MainModel.RegionModel GetModel(int id)
        {
            string strSql = "select REGION_ID,REGION_NAME,POSTCODE,PARENT_ID,LEVEL " +
                            " FROM  MCC_REGION where REGION_ID=" + id + " ";
            // Stays null when no region has this id.
            Solredex.CC.MainModel.RegionModel model = null;
            using (IDataReader dataReader = m_SqlProvider.ExecuteReader(strSql, null))
            {
                if (dataReader.Read())
                {
                    model = ReaderBind(dataReader);
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Solredex.CC.MainModel.RegionModel> GetListArray(string strWhere)
        {
            string strSql = " select REGION_ID,REGION_NAME,POSTCODE,PARENT_ID,LEVEL " +
                            " FROM  MCC_REGION ";
            // strWhere is appended as raw SQL after where and must not be null; a blank value
            // returns all regions in no fixed order.
            if (strWhere.Trim() != "")
            {
                strSql = strSql +" where " + strWhere;
            }
            List<Solredex.CC.MainModel.RegionModel> list = new List<Solredex.CC.MainModel.RegionModel>();

            using (IDataReader dataReader = m_SqlProvider.ExecuteReader(strSql, null))
            {
                while (dataReader.Read())
                {
                    list.Add(ReaderBind(dataReader));
                }
            }
            return list;
        }
           
        /// <summary>
        /// 对象实体绑定数据
        /// </summary>
        public Solredex.CC.MainModel.RegionModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.RegionModel model = new Solredex.CC.MainModel.RegionModel();

            // REGION_ID is parsed only when not DBNull, so a null key leaves the model's default.
            object obj = dataReader["REGION_ID"];
            if (obj != null && obj != DBNull.Value)
            {
                model.REGION_ID = int.Parse(obj.ToString());
            }
            model.REGION_NAME = dataReader["REGION_NAME"].ToString();
            model.POSTCODE = dataReader["POSTCODE"].ToString();
            // PARENT_ID and LEVEL go through DigitalConvert.ToInt with 0 as the default argument.
            // REGION_NAME and POSTCODE become empty strings when DBNull.
            model.PARENT_ID = DigitalConvert.ToInt(dataReader["PARENT_ID"].ToString(), 0);
            model.LEVEL = DigitalConvert.ToInt(dataReader["LEVEL"].ToString(), 0);
             return model;
        }
    }
}
