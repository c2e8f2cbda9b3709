/*
 * Manages the SQLite LocalAccountInfo table, whose rows pair an Account_ID with an AccountInfo
 * byte blob. On a new file CreateTable must run before the other methods, since the constructor
 * only opens the connection. AccountInfo travels as a binary parameter in Add and Update, while ID
 * and Account_ID are written into the SQL text. ReaderBind turns each read row back into a
 * LocalAccountInfoModel.
 */
using System;
using System.Collections.Generic;
using Solredex.CC.DigitalHelper;
using Solredex.CC.MainModel;
using System.Data;
using System.Data.SQLite;

namespace Solredex.CC.MainService
{
    public class LocalAccountInfoDAL
    {
        private Solredex.CC.SQLite.SQLiteProvider m_SqlProvider;

        /// <summary>
        /// Creates LocalAccountInfo with an autoincrement ID and a BLOB column for the account
        /// bytes; CreateTable runs it.
        /// </summary>
        public string CreateChatMessagesTable = "CREATE TABLE LocalAccountInfo(ID INTEGER PRIMARY KEY AUTOINCREMENT,Account_ID TEXT,AccountInfo BLOB)";
        /// <summary>
        /// Counts sqlite_master entries of type table named LocalAccountInfo, giving 1 when the
        /// table exists and 0 when it does not.
        /// </summary>
        public string SelectChatMessagesTable = " SELECT count(*) from sqlite_master WHERE type='table'  AND  name='LocalAccountInfo' ";

        public LocalAccountInfoDAL(string path)
        {
            m_SqlProvider = new Solredex.CC.SQLite.SQLiteProvider("Data Source=" + path + ";FailIfMissing=false; ");
        }

        public void CreateTable()
        {
            m_SqlProvider.ExecuteNonQuery(CreateChatMessagesTable, null);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Solredex.CC.MainModel.LocalAccountInfoModel model)
        {
            string strSql;
            int reInt;
            object obj;

            // An ID above 0 is inserted as given; 0 or less inserts null, so SQLite assigns the
            // next key. For example, ID 7 writes '7' and ID 0 writes null.
            strSql = " insert into LocalAccountInfo(ID,Account_ID,AccountInfo) values (" + (model.ID > 0 ? "'" + model.ID + "'" : "null") + ",'" + model.Account_ID + "',@data) ";
            var parameter = new SQLiteParameter("@data", DbType.Binary) { Value = model.AccountInfo };
            obj = m_SqlProvider.ExecuteNonQuery(strSql, parameter);

            // The int returned is whatever ExecuteNonQuery yields, parsed from its text; output
            // that does not parse gives 0.
            if (!int.TryParse(obj.ToString(), out reInt))
            {
                return 0;
            }
            return reInt;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Solredex.CC.MainModel.LocalAccountInfoModel model)
        {
            // Replaces Account_ID and the blob of the row with model.ID; other rows are untouched.
            string strSql = " update LocalAccountInfo set Account_ID='" + model.Account_ID + "',AccountInfo=@data"
                            + "  WHERE Id='" + model.ID + "' ";
            var parameter = new SQLiteParameter("@data", DbType.Binary) { Value = model.AccountInfo };
            m_SqlProvider.ExecuteNonQuery(strSql, parameter);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int id)
        {
            string strSql = "  delete from LocalAccountInfo where ID='" + id + "' ";
            m_SqlProvider.ExecuteNonQuery(strSql, null);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Solredex.CC.MainModel.LocalAccountInfoModel GetModel(int id)
        {
            string strSql = "select ID,Account_ID,AccountInfo " +
                            " FROM  LocalAccountInfo where ID=" + id + " ";
            Solredex.CC.MainModel.LocalAccountInfoModel model = null;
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
        public List<Solredex.CC.MainModel.LocalAccountInfoModel> GetListArray(string strWhere)
        {
            string strSql = " select ID,Account_ID,AccountInfo " +
                            " FROM  LocalAccountInfo ";
            // strWhere must not be null. A blank value returns all rows, in no order the query
            // fixes.
            if (strWhere.Trim() != "")
            {
                strSql = strSql + " where " + strWhere;
            }
            List<Solredex.CC.MainModel.LocalAccountInfoModel> list = new List<Solredex.CC.MainModel.LocalAccountInfoModel>();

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
        public Solredex.CC.MainModel.LocalAccountInfoModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.LocalAccountInfoModel model = new Solredex.CC.MainModel.LocalAccountInfoModel();

            object obj = dataReader["ID"];
            if (obj != null && obj != DBNull.Value)
            {
                model.ID = int.Parse(obj.ToString());
            }
            // Account_ID is stored as TEXT but parsed with int.Parse. That throws on text that is
            // not a whole number, including the empty string a DBNull gives.
            model.Account_ID = int.Parse(dataReader["Account_ID"].ToString());
            // A DBNull blob gives null through as.
            model.AccountInfo = dataReader["AccountInfo"] as byte[];
            return model;
        }
    }
}
