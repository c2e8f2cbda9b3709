/*
 * Reads and writes rows of the SQLite IndividualTask table, each mapped to an IndividualTaskModel
 * with ID, Title, IndividualTaskTime and Remarks. Each instance opens its own provider over the
 * path given to the constructor. Writes bind Title and Remarks as parameters. They put the time,
 * as yyyy-MM-dd HH:mm:ss text, and the ID straight into the SQL string. Reads go through
 * ReaderBind, except the distinct-date query, which fills only the time.
 */
using System;
using System.Collections.Generic;
using Solredex.CC.DigitalHelper;
using System.Data.SQLite;
using System.Data;
using Solredex.CC.MainModel;

namespace Solredex.CC.MainService
{
    public class IndividualTaskDAL
    {
        private Solredex.CC.SQLite.SQLiteProvider m_SqlProvider;

        public IndividualTaskDAL(string path)
        {
            m_SqlProvider = new Solredex.CC.SQLite.SQLiteProvider("Data Source=" + path + ";FailIfMissing=false;");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Solredex.CC.MainModel.IndividualTaskModel model)
        {
            string strSql;
            int reInt;
            object obj;

            // The time is written in the same fixed yyyy-MM-dd HH:mm:ss text form that the date()
            // call and the ordering in GetListMonthDistinct read back.
            strSql = " insert into IndividualTask(Title,IndividualTaskTime,Remarks) values (@Title,'"
                    + model.IndividualTaskTime.ToString("yyyy-MM-dd HH:mm:ss") + "',@Remarks) ";
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@Title", DbType.String) { Value = model.Title ?? string.Empty },
                new SQLiteParameter("@Remarks", DbType.String) { Value = model.Remarks ?? string.Empty }
            };
            obj = m_SqlProvider.ExecuteNonQuery(strSql, parameters);

            if (!int.TryParse(obj.ToString(), out reInt))
            {
                return 0;
            }
            return reInt;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Solredex.CC.MainModel.IndividualTaskModel model)
        {
            string strSql;

            strSql = " update IndividualTask set Title=@Title,IndividualTaskTime='" + model.IndividualTaskTime.ToString("yyyy-MM-dd HH:mm:ss") + "',Remarks=@Remarks"
                   + "  WHERE ID='" + model.ID + "' ";
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@Title", DbType.String) { Value = model.Title ?? string.Empty },
                new SQLiteParameter("@Remarks", DbType.String) { Value = model.Remarks ?? string.Empty }
            };

            m_SqlProvider.ExecuteNonQuery(strSql, parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int id)
        {
            string strSql = "  delete from IndividualTask where ID='" + id + "' ";
            m_SqlProvider.ExecuteNonQuery(strSql, null);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Solredex.CC.MainModel.IndividualTaskModel GetModel(int id)
        {
            string strSql = "select ID,Title,IndividualTaskTime,Remarks " +
                            " FROM  IndividualTask where ID=" + id + " ";
            // Stays null when the reader yields no row for this ID.
            Solredex.CC.MainModel.IndividualTaskModel model = null;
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
        public List<Solredex.CC.MainModel.IndividualTaskModel> GetListArray(string strWhere)
        {
            string strSql = " select ID,Title,IndividualTaskTime,Remarks " +
                            " FROM  IndividualTask ";

            // strWhere is a raw SQL condition appended after where. It must not be null, and an
            // empty or whitespace-only value returns every row. Results come highest ID first.
            if (strWhere.Trim() != "")
            {
                strSql = strSql + " where " + strWhere;
            }

            strSql += " order by  ID desc ";

            List<Solredex.CC.MainModel.IndividualTaskModel> list = new List<Solredex.CC.MainModel.IndividualTaskModel>();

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
        /// 获得数据列表
        /// </summary>
        public List<Solredex.CC.MainModel.IndividualTaskModel> GetListMonthDistinct(string strWhere)
        {
            // date() cuts each stored time to its YYYY-MM-DD day, so one row comes back per
            // distinct calendar day, oldest first. The alias makes the order by sort on that day
            // rather than on the full timestamp.
            string strSql = " select DISTINCT date(IndividualTaskTime) as IndividualTaskTime " +
                            "   FROM  IndividualTask   ";

            if (strWhere.Trim() != "")
            {
                strSql = strSql + " where " + strWhere;
            }

            strSql += " order by  IndividualTaskTime asc ";

            List<Solredex.CC.MainModel.IndividualTaskModel> list = new List<Solredex.CC.MainModel.IndividualTaskModel>();

            using (IDataReader dataReader = m_SqlProvider.ExecuteReader(strSql, null))
            {
                while (dataReader.Read())
                {
                    // Only IndividualTaskTime is filled; ID, Title and Remarks keep the model's
                    // defaults.
                    Solredex.CC.MainModel.IndividualTaskModel model = new Solredex.CC.MainModel.IndividualTaskModel();
                    model.IndividualTaskTime =  DigitalConvert.ToDateTime(dataReader["IndividualTaskTime"].ToString());
                    list.Add(model);
                }
            }
            return list;
        }
                       

        /// <summary>
        /// 对象实体绑定数据
        /// </summary>
        public Solredex.CC.MainModel.IndividualTaskModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.IndividualTaskModel model = new Solredex.CC.MainModel.IndividualTaskModel();

            // ID is parsed only when the column is not DBNull; otherwise model.ID keeps its
            // default.
            object obj = dataReader["ID"];
            if (obj != null && obj != DBNull.Value)
            {
                model.ID = int.Parse(obj.ToString());
            }
            // DBNull text columns become empty strings through ToString, and the time text is
            // handed to DigitalConvert.ToDateTime.
            model.Title = dataReader["Title"].ToString();
            model.IndividualTaskTime = DigitalConvert.ToDateTime( dataReader["IndividualTaskTime"].ToString());
            model.Remarks = dataReader["Remarks"].ToString();
           
            return model;
        }
    }
}
