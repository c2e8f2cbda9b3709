/*
 * Shows the call order for a fresh database: create the tables first, then build each DAL with the
 * same file path, add rows and list them back. The file is deleted first, so every run starts from
 * empty tables.
 */
using System;
using System.IO;
using Solredex.CC.MainService;

// A caller's part: make a database file's tables, then add and list rows through the DAL classes.
string path = Path.Combine(Path.GetTempPath(), "solredex-example.db");
// File.Delete does not throw when the file is absent, so the first run needs no existence check.
File.Delete(path);

CreateSqliteDataTable tables = new CreateSqliteDataTable(path);
tables.CreateTable(CreateSqliteDataTable.CreateReminTable);
tables.CreateTable(CreateSqliteDataTable.CreateIndividualTask);
tables.CreateTable(CreateSqliteDataTable.CreateUserInfo);

RemindDAL remindDal = new RemindDAL(path);
// Type 3 with a Week bit mask is the combination the tests use for weekly reminders; 1 + 16 sets
// two bits of that mask.
remindDal.Add(new Solredex.CC.MainModel.RemindModel { Title = "Weekly meeting", Type = 3, Week = 1 + 16, RemindTime = new DateTime(2026, 12, 14, 9, 30, 0), CreateTime = DateTime.Now, IsOpen = 1 });
remindDal.Add(new Solredex.CC.MainModel.RemindModel { Title = "Call the bank", Type = 2, RemindTime = new DateTime(2026, 12, 15, 14, 0, 0), CreateTime = DateTime.Now, IsOpen = 1 });
// The argument is SQL condition text; an empty string lists every row, as the tests rely on.
foreach (Solredex.CC.MainModel.RemindModel remind in remindDal.GetListArray(""))
{
    Console.WriteLine("Remind " + remind.ID + ": " + remind.Title + " at " + remind.RemindTime.ToString("yyyy-MM-dd HH:mm") + " (type " + remind.Type + ")");
}

IndividualTaskDAL taskDal = new IndividualTaskDAL(path);
taskDal.Add(new Solredex.CC.MainModel.IndividualTaskModel { Title = "Write the report", IndividualTaskTime = new DateTime(2026, 12, 16, 10, 0, 0), Remarks = "before noon" });
foreach (Solredex.CC.MainModel.IndividualTaskModel task in taskDal.GetListArray(""))
{
    Console.WriteLine("Task " + task.ID + ": " + task.Title + " on " + task.IndividualTaskTime.ToString("yyyy-MM-dd HH:mm") + ", " + task.Remarks);
}

UserInfoDAL cardDal = new UserInfoDAL(path);
cardDal.Create(new Solredex.CC.MainModel.CarteInfoModel { CarteID = 7, Carte = new byte[] { 1, 2, 3 } });
foreach (Solredex.CC.MainModel.CarteInfoModel card in cardDal.GetListArray(""))
{
    Console.WriteLine("Card " + card.CarteID + ": " + card.Carte.Length + " bytes");
}
