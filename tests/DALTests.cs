/*
 * Exercises the data access classes against a real SQLite file. The constructor builds every table
 * in a fresh temporary folder and Dispose removes it, so each test starts from empty tables. Each
 * test writes rows through one DAL and reads them back, checking stored values, SQL condition
 * filters, ordering and deletion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Data.SQLite;
using System.Linq;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Xunit;

namespace Solredex.CC.MainService.Tests
{
    public class DALTests : IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor, so the folder exists when m_Path is
        /// built; xUnit creates a new instance for each test, so each test gets its own database.
        /// </summary>
        private readonly string m_Folder = Directory.CreateTempSubdirectory("solredex-").FullName;
        private readonly string m_Path;

        public DALTests()
        {
            m_Path = Path.Combine(m_Folder, "local.db");
            CreateSqliteDataTable tables = new CreateSqliteDataTable(m_Path);
            tables.CreateTable(CreateSqliteDataTable.CreateChatMessagesable);
            tables.CreateTable(CreateSqliteDataTable.CreateReminTable);
            tables.CreateTable(CreateSqliteDataTable.CreateUserInfo);
            tables.CreateTable(CreateSqliteDataTable.CreateIndividualTask);
            tables.CreateTable(CreateSqliteDataTable.CreateRegion);
            // LocalAccountInfo is made through its DAL rather than a CreateSqliteDataTable
            // statement, and the table-list test expects it alongside the others.
            new LocalAccountInfoDAL(m_Path).CreateTable();
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void CreatesTheLocalTables()
        {
            List<string> names = new List<string>();
            // The provider takes a full connection string, while the DALs take a bare path; SQLite
            // creates sqlite_sequence itself for AUTOINCREMENT tables, so it is excluded.
            using (IDataReader reader = new Solredex.CC.SQLite.SQLiteProvider("Data Source=" + m_Path).ExecuteReader("select name from sqlite_master where type='table' and name<>'sqlite_sequence' order by name"))
            {
                while (reader.Read())
                {
                    names.Add(reader.GetString(0));
                }
            }
            Assert.Equal(new[] { "ChatMessages", "IndividualTask", "LocalAccountInfo", "MCC_REGION", "Remind", "UserInfo" }, names);
        }

        [Fact]
        public void KeepsReminders()
        {
            RemindDAL dal = new RemindDAL(m_Path);
            DateTime time = new DateTime(2026, 12, 14, 9, 30, 0);
            // The first Add on an empty table expects 1 and the row gets ID 1, which GetModel(1)
            // reads; the single quote in the title checks that text survives SQL quoting.
            Assert.Equal(1, dal.Add(new RemindModel { Title = "Tom's call", Type = 3, Week = 17, RemindTime = time, Remarks = "r", SoundFileUrl = "a.wav", CreateTime = time.AddDays(-1), IsOpen = 1 }));
            dal.Add(new RemindModel { Title = "other", Type = 2, RemindTime = time });

            RemindModel model = dal.GetModel(1);
            // The tuple compares all eight fields at once, so both DateTime values must round-trip
            // to the second.
            Assert.Equal(("Tom's call", 3, 17, time, "r", "a.wav", time.AddDays(-1), 1), (model.Title, model.Type, model.Week, model.RemindTime, model.Remarks, model.SoundFileUrl, model.CreateTime, model.IsOpen));

            model.Title = "moved";
            model.RemindTime = time.AddHours(1);
            model.IsOpen = 0;
            dal.Update(model);
            // The condition is raw SQL; Single fails unless exactly one row still has type 3.
            RemindModel updated = dal.GetListArray("Type=3").Single();
            Assert.Equal(("moved", time.AddHours(1), 0), (updated.Title, updated.RemindTime, updated.IsOpen));
            // The expected order puts ID 2 first, so any change to the DAL's list ordering breaks
            // this check.
            Assert.Equal(new[] { 2, 1 }, dal.GetListArray("").Select(r => r.ID));

            dal.Delete(1);
            Assert.Null(dal.GetModel(1));
            Assert.Single(dal.GetListArray(""));
        }

        [Fact]
        public void ReturnsTheRemindersDueAtATime()
        {
            RemindDAL dal = new RemindDAL(m_Path);
            DateTime dt = new DateTime(2026, 12, 13, 9, 30, 0); // a Sunday: bit 64 of the Week mask
            string[] titles = { "once now", "once in 30s", "once later", "once before", "daily", "daily later", "weekly Sunday", "weekly Monday" };
            int[] types = { 2, 2, 2, 2, 1, 1, 3, 3 };
            // Offsets 0 and +30 s are due, but -10 s and +2 min are not; for the daily pair only
            // the time of day counts, so five days back plus 20 s is due and plus 5 min is not.
            DateTime[] times = { dt, dt.AddSeconds(30), dt.AddMinutes(2), dt.AddSeconds(-10), dt.AddDays(-5).AddSeconds(20), dt.AddDays(-5).AddMinutes(5), dt.AddDays(-3), dt.AddDays(-6) };
            // Mask 65 contains the Sunday bit 64, so that weekly entry is due; 63 sets only the
            // six lower bits and misses.
            int[] weeks = { 0, 0, 0, 0, 0, 0, 64 + 1, 1 + 2 + 4 + 8 + 16 + 32 };
            for (int i = 0; i < titles.Length; i++)
            {
                dal.Add(new RemindModel { Title = titles[i], Type = types[i], Week = weeks[i], RemindTime = times[i], IsOpen = 1 });
            }

            // Titles are sorted ordinally, so the check ignores the order in which the DAL returns
            // them.
            Assert.Equal(new[] { "daily", "once in 30s", "once now", "weekly Sunday" }, dal.GetListArray(dt).Select(r => r.Title).OrderBy(t => t, StringComparer.Ordinal));
        }

        [Fact]
        public void KeepsPersonalTasks()
        {
            IndividualTaskDAL dal = new IndividualTaskDAL(m_Path);
            DateTime time = new DateTime(2026, 12, 14, 8, 0, 0);
            Assert.Equal(1, dal.Add(new IndividualTaskModel { Title = "report", IndividualTaskTime = time, Remarks = "draft" }));
            dal.Add(new IndividualTaskModel { Title = "other", IndividualTaskTime = time.AddDays(1) });

            IndividualTaskModel model = dal.GetModel(1);
            Assert.Equal(("report", time, "draft"), (model.Title, model.IndividualTaskTime, model.Remarks));

            model.Title = "final report";
            model.IndividualTaskTime = time.AddHours(2);
            dal.Update(model);
            // The quotes belong to the SQL text; only the renamed task matches 'final%'.
            IndividualTaskModel updated = dal.GetListArray("Title like 'final%'").Single();
            Assert.Equal((1, time.AddHours(2)), (updated.ID, updated.IndividualTaskTime));

            dal.Delete(1);
            Assert.Null(dal.GetModel(1));
            Assert.Equal(new[] { "other" }, dal.GetListArray("").Select(t => t.Title));
        }

        [Fact]
        public void ListsTheDaysThatHaveTasks()
        {
            IndividualTaskDAL dal = new IndividualTaskDAL(m_Path);
            dal.Add(new IndividualTaskModel { Title = "b", IndividualTaskTime = new DateTime(2026, 12, 20, 15, 0, 0) });
            dal.Add(new IndividualTaskModel { Title = "a", IndividualTaskTime = new DateTime(2026, 12, 3, 9, 0, 0) });
            dal.Add(new IndividualTaskModel { Title = "c", IndividualTaskTime = new DateTime(2026, 12, 20, 8, 0, 0) });

            // Three tasks on two days collapse to one midnight value per day, in ascending order
            // although they were inserted out of order; the 15:00 and 08:00 tasks share one entry.
            Assert.Equal(new[] { new DateTime(2026, 12, 3), new DateTime(2026, 12, 20) }, dal.GetListMonthDistinct("").Select(t => t.IndividualTaskTime));
        }

        [Fact]
        public void KeepsBusinessCards()
        {
            UserInfoDAL dal = new UserInfoDAL(m_Path);
            dal.Create(new CarteInfoModel { CarteID = 7, Carte = new byte[] { 1, 2, 3 } });
            // A second Create for CarteID 7 replaces the bytes instead of adding a row, so the
            // list holds only 7 and 8.
            dal.Create(new CarteInfoModel { CarteID = 7, Carte = new byte[] { 9, 0 } });
            dal.Create(new CarteInfoModel { CarteID = 8, Carte = new byte[] { 4 } });

            Assert.Equal(new byte[] { 9, 0 }, dal.GetModel(7).Carte);
            Assert.Equal(new[] { 7, 8 }, dal.GetListArray("").Select(c => c.CarteID));

            // A card first created with no bytes is replaced in the same way once bytes arrive.
            dal.Create(new CarteInfoModel { CarteID = 9 });
            dal.Create(new CarteInfoModel { CarteID = 9, Carte = new byte[] { 5 } });
            Assert.Equal(new byte[] { 5 }, dal.GetModel(9).Carte);

            dal.Delete(7);
            Assert.Null(dal.GetModel(7));
            dal.DeleteAll();
            Assert.Empty(dal.GetListArray(""));
        }

        [Fact]
        public void KeepsLocalAccountInfo()
        {
            LocalAccountInfoDAL dal = new LocalAccountInfoDAL(m_Path);
            // ID 5 is supplied by the caller and kept, as GetModel(5) shows.
            Assert.Equal(1, dal.Add(new LocalAccountInfoModel { ID = 5, Account_ID = 1001, AccountInfo = new byte[] { 1, 2 } }));

            LocalAccountInfoModel model = dal.GetModel(5);
            Assert.Equal(1001, model.Account_ID);
            Assert.Equal(new byte[] { 1, 2 }, model.AccountInfo);

            // Update is keyed by ID and replaces both the account ID and the bytes.
            dal.Update(new LocalAccountInfoModel { ID = 5, Account_ID = 1002, AccountInfo = new byte[] { 3 } });
            LocalAccountInfoModel updated = dal.GetListArray("").Single();
            Assert.Equal((5, 1002), (updated.ID, updated.Account_ID));
            Assert.Equal(new byte[] { 3 }, updated.AccountInfo);

            dal.Delete(5);
            Assert.Null(dal.GetModel(5));

            // These rows get no ID from the caller; they list in insertion order, and a missing
            // AccountInfo reads back as null.
            dal.Add(new LocalAccountInfoModel { Account_ID = 2001 });
            dal.Add(new LocalAccountInfoModel { Account_ID = 2002 });
            Assert.Equal(new[] { 2001, 2002 }, dal.GetListArray("").Select(a => a.Account_ID));
            Assert.Null(dal.GetListArray("").First().AccountInfo);
        }

        [Fact]
        public void LooksUpRegions()
        {
            Solredex.CC.SQLite.SQLiteProvider provider = new Solredex.CC.SQLite.SQLiteProvider("Data Source=" + m_Path);
            // Regions are seeded straight through the provider with named parameters; the top row
            // has PARENT_ID 0 and an empty postcode.
            object[][] rows = { new object[] { 10, "Zhejiang", "", 0, 1 }, new object[] { 11, "Hangzhou", "310000", 10, 2 }, new object[] { 12, "Ningbo", "315000", 10, 2 } };
            foreach (object[] row in rows)
            {
                provider.ExecuteNonQuery("insert into MCC_REGION(REGION_ID,REGION_NAME,POSTCODE,PARENT_ID,LEVEL) values (@id,@name,@postcode,@parent,@level)",
                    new SQLiteParameter("@id", row[0]), new SQLiteParameter("@name", row[1]), new SQLiteParameter("@postcode", row[2]), new SQLiteParameter("@parent", row[3]), new SQLiteParameter("@level", row[4]));
            }
            RegionDAL dal = new RegionDAL(m_Path);

            RegionModel city = dal.GetModel(11);
            Assert.Equal(("Hangzhou", "310000", 10, 2), (city.REGION_NAME, city.POSTCODE, city.PARENT_ID, city.LEVEL));
            // PARENT_ID=10 is raw condition text and yields both children in the order they were
            // inserted.
            Assert.Equal(new[] { "Hangzhou", "Ningbo" }, dal.GetListArray("PARENT_ID=10").Select(r => r.REGION_NAME));
        }
    }
}
