/*
 * Keeps one byte blob per CarteID in the SQLite UserInfo table and maps rows to CarteInfoModel.
 * Create acts as an upsert built on GetModel, Update and Add. Delete removes rows by CarteID and
 * DeleteAll clears them all. The table declares no key or unique constraint, so unique CarteIDs
 * depend on callers going through Create.
 */
using System;
using System.Collections.Generic;
using Solredex.CC.DigitalHelper;
using Solredex.CC.MainModel;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace Solredex.CC.MainService
{
    public class UserInfoDAL
    {
        private Solredex.CC.SQLite.SQLiteProvider m_SqlProvider;

        public UserInfoDAL(string path)
        {
            m_SqlProvider = new Solredex.CC.SQLite.SQLiteProvider("Data Source=" + path + ";FailIfMissing=false; ");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Solredex.CC.MainModel.CarteInfoModel model)
        {
            string strSql;
            int reInt;
            object obj;
            // CarteID is written into the SQL text and the blob goes in as a binary parameter. The
            // result is ExecuteNonQuery's output parsed as an int, or 0 if it does not parse.
            strSql = " insert into UserInfo(CarteID,Carte) values ('" + model.CarteID + "',@data)";
            var parameter = new SQLiteParameter("@data", DbType.Binary) { Value = model.Carte };
            obj = m_SqlProvider.ExecuteNonQuery(strSql, parameter);

            if (!int.TryParse(obj.ToString(), out reInt))
            {
                return 0;
            }
            return reInt;
        }

        public void Create(Solredex.CC.MainModel.CarteInfoModel model)
        {
            // Looks the id up first: an existing row with CarteID above 0 is overwritten,
            // otherwise a new row is added. A stored CarteID of 0 or less never counts as found,
            // so each Create with it inserts another row.
            var getModel = GetModel(model.CarteID);
            if (getModel != null && getModel.CarteID > 0)
            {
                Update(model);
            }
            else
            {
                Add(model);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Solredex.CC.MainModel.CarteInfoModel model)
        {
            // Replaces the blob on every row with this CarteID; with no match nothing changes.
            string strSql = " update UserInfo set Carte=@data where  CarteID='" + model.CarteID + "' ";
            var parameter = new SQLiteParameter("@data", DbType.Binary) { Value = model.Carte };
            m_SqlProvider.ExecuteNonQuery(strSql, parameter);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int id)
        {
            string strSql = "  delete from UserInfo where CarteID='" + id + "' ";
            m_SqlProvider.ExecuteNonQuery(strSql, null);
        }

        public void DeleteAll()
        {
            // 1=1 matches every row, clearing the whole table while keeping its schema.
            string strSql = " delete from UserInfo where 1=1 ";
            m_SqlProvider.ExecuteNonQuery(strSql, null);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Solredex.CC.MainModel.CarteInfoModel GetModel(int id)
        {
            string strSql = "select CarteID,Carte " +
                            " FROM  UserInfo where CarteID=" + id + " ";
            // Stays null when no row matches; with several matching rows only the first one read
            // is returned.
            Solredex.CC.MainModel.CarteInfoModel model = null;
            using (System.Data.IDataReader dataReader = m_SqlProvider.ExecuteReader(strSql, null))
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
        public List<Solredex.CC.MainModel.CarteInfoModel> GetListArray(string strWhere)
        {
            string strSql = " select CarteID,Carte " +
                            " FROM  UserInfo ";
            // strWhere must not be null; a blank value returns every row.
            if (strWhere.Trim() != "")
            {
                strSql = strSql + " where " + strWhere;
            }
            List<Solredex.CC.MainModel.CarteInfoModel> list = new List<Solredex.CC.MainModel.CarteInfoModel>();

            using (System.Data.IDataReader dataReader = m_SqlProvider.ExecuteReader(strSql, null))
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
        public Solredex.CC.MainModel.CarteInfoModel ReaderBind(System.Data.IDataReader dataReader)
        {
            Solredex.CC.MainModel.CarteInfoModel model = new Solredex.CC.MainModel.CarteInfoModel();

            object obj = dataReader["CarteID"];
            if (obj != null && obj != DBNull.Value)
            {
                model.CarteID = int.Parse(obj.ToString());
            }
            // A DBNull blob becomes null through as, and a DBNull CarteID leaves the model's
            // default.
            model.Carte = dataReader["Carte"] as byte[];
            return model;
        }
    }
}
