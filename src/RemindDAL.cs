/*
 * Stores and queries reminders in the SQLite Remind table and finds which are due at a given
 * moment. Add and Update write Title, Remarks and SoundFileUrl as parameters. They put Type, Week,
 * IsOpen and the times into the SQL as yyyy-MM-dd HH:mm:ss text, which the SQLite time functions
 * in the due query can read. The DateTime overload of GetListArray matches Type 2 on the full date
 * and time, Type 1 on the time of day alone, and Type 3 on the time of day plus a Week bit. Every
 * query maps rows through ReaderBind.
 */
using System;
using System.Collections.Generic;
using Solredex.CC.DigitalHelper;
using System.Data.SQLite;
using System.Data;
using Solredex.CC.MainModel;

namespace Solredex.CC.MainService
{
    public class RemindDAL
    {
        private Solredex.CC.SQLite.SQLiteProvider m_SqlProvider;

        public RemindDAL(string path)
        {
            m_SqlProvider = new Solredex.CC.SQLite.SQLiteProvider("Data Source=" + path + ";FailIfMissing=false;");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Solredex.CC.MainModel.RemindModel model)
        {
            string strSql;
            int reInt;
            object obj;
           

            // CreateTime is written from the model, so the caller sets it; Update never changes
            // it.
            strSql =" insert into Remind(Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen) values (@Title,'" + model.Type + "','"
                   + model.Week + "','" + model.RemindTime.ToString("yyyy-MM-dd HH:mm:ss") + "',@Remarks,@SoundFileUrl,'" + model.CreateTime.ToString("yyyy-MM-dd HH:mm:ss") + "','" + model.IsOpen + "') ";
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@Title", DbType.String) { Value = model.Title ?? string.Empty },
                new SQLiteParameter("@Remarks", DbType.String) { Value = model.Remarks ?? string.Empty },
                new SQLiteParameter("@SoundFileUrl", DbType.String) { Value = model.SoundFileUrl ?? string.Empty }
            };

            obj = m_SqlProvider.ExecuteNonQuery(strSql, parameters);

            // Returns ExecuteNonQuery's result parsed as an int, or 0 when its text does not
            // parse.
            if (!int.TryParse(obj.ToString(), out reInt))
            {
                return 0;
            }
            return reInt;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Solredex.CC.MainModel.RemindModel model)
        {
            string strSql;     

          
            // Updates every column except CreateTime for the row whose ID equals model.ID.
            strSql= " update Remind set Title=@Title,Type='" + model.Type + "',Week='" + model.Week + "',RemindTime='"
                   + model.RemindTime.ToString("yyyy-MM-dd HH:mm:ss") + "',Remarks=@Remarks,SoundFileUrl=@SoundFileUrl,IsOpen='" + model.IsOpen + "'"
                   + "  WHERE Id='" + model.ID + "' ";
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@Title", DbType.String) { Value = model.Title ?? string.Empty },
                new SQLiteParameter("@Remarks", DbType.String) { Value = model.Remarks ?? string.Empty },
                new SQLiteParameter("@SoundFileUrl", DbType.String) { Value = model.SoundFileUrl ?? string.Empty }
            };

            m_SqlProvider.ExecuteNonQuery(strSql, parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int id)
        {
            string strSql = "  delete from Remind where ID='" + id + "' ";
            m_SqlProvider.ExecuteNonQuery(strSql, null);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Solredex.CC.MainModel.RemindModel GetModel(int id)
        {
            string strSql = "select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen " +
                            " FROM  Remind where ID=" + id + " ";
            Solredex.CC.MainModel.RemindModel model = null;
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
        public List<Solredex.CC.MainModel.RemindModel> GetListArray(string strWhere)
        {
            string strSql = " select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen " +
                            " FROM  Remind ";

            // strWhere must not be null; a blank value lists every reminder, highest ID first.
            if (strWhere.Trim() != "")
            {
                strSql = strSql + " where " + strWhere;
            }
            strSql += " order by ID desc ";

            List<Solredex.CC.MainModel.RemindModel> list = new List<Solredex.CC.MainModel.RemindModel>();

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
        public List<Solredex.CC.MainModel.RemindModel> GetListArray(DateTime dt)
        {
            string time = dt.ToString("yyyy-MM-dd HH:mm:ss");
            // Maps the day to one bit with Monday lowest. Monday (DayOfWeek 1) gives (1+6)%7=0 and
            // bit 1, Wednesday (3) gives 2 and bit 4, and Sunday (0) gives 6 and bit 64.
            int weekBit = 1 << (((int)dt.DayOfWeek + 6) % 7);

            // Type 2 rows match when the stored timestamp lies from dt to dt plus 50 seconds,
            // inclusive. The text comparison works because both sides use the same fixed-width
            // format. For example, dt at 08:30:00 matches stored times up to 08:30:50 on the same
            // day.
            string strSql = "  select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen " +
                            " FROM  Remind  where (Type='2') AND (RemindTime between '" + time + "' and '" + dt.AddSeconds(50).ToString("yyyy-MM-dd HH:mm:ss") + "') ";

            // Type 1 rows ignore the stored date and match when their time of day lies between
            // dt's time and one minute later. So 08:30:00 matches stored times from 08:30:00 to
            // 08:31:00.
            strSql += " UNION  select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen " +
                      " FROM  Remind  where (Type='1') AND (time(RemindTime) between time('" + time + "') and time('" + time + "','+1 minute')) ";


            // Type 3 uses the same one-minute window and also needs the day's bit set in Week.
            // SQLite turns the quoted bit text into a number for the & test, and a zero result
            // excludes the row.
            strSql += " UNION  select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen " +
                      " FROM  Remind  where (Type='3') AND (time(RemindTime) between time('" + time + "') and time('" + time + "','+1 minute')) AND (Week & '" + weekBit + "')";

            // The three selects are joined with UNION, which drops duplicate rows. There is no
            // order by, and IsOpen is not filtered, so closed reminders come back too.
            List<Solredex.CC.MainModel.RemindModel> list = new List<Solredex.CC.MainModel.RemindModel>();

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
        public Solredex.CC.MainModel.RemindModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.RemindModel model = new Solredex.CC.MainModel.RemindModel();

            object obj = dataReader["ID"];
            if (obj != null && obj != DBNull.Value)
            {
                model.ID = int.Parse(obj.ToString());
            }
            model.Title = dataReader["Title"].ToString();
            // Type, Week and IsOpen go through DigitalConvert.ToInt with 0 as the default
            // argument, and both times go through DigitalConvert.ToDateTime from their text.
            model.Type = DigitalConvert.ToInt(dataReader["Type"], 0);
            model.RemindTime = DigitalConvert.ToDateTime(dataReader["RemindTime"].ToString());
            model.Week = DigitalConvert.ToInt(dataReader["Week"], 0);
            model.Remarks = dataReader["Remarks"].ToString();
            model.SoundFileUrl = dataReader["SoundFileUrl"].ToString();
            model.CreateTime =DigitalConvert.ToDateTime( dataReader["CreateTime"].ToString());
            model.IsOpen = DigitalConvert.ToInt(dataReader["IsOpen"], 0);

            return model;
        }
    }
}
