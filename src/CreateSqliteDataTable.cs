/*
 * Holds CREATE TABLE statements for the ChatMessages, Remind, UserInfo, IndividualTask and
 * MCC_REGION tables and runs given SQL against one SQLite file. FailIfMissing=false lets the
 * connection create that file when it is absent.
 */
using System;
using Solredex.CC.DigitalHelper;
using Solredex.CC.MainModel;

namespace Solredex.CC.MainService
{
   public class CreateSqliteDataTable
    {
       public const string CreateChatMessagesable = "CREATE TABLE ChatMessages(ID INTEGER PRIMARY KEY AUTOINCREMENT,Account TEXT,Message BLOB,SendTime Datetime)";

       public const string CreateReminTable = "CREATE TABLE Remind(ID INTEGER PRIMARY KEY AUTOINCREMENT,Title TEXT,Type INTEGER,Week INTEGER,RemindTime Datatime,Remarks TEXT,SoundFileUrl TEXT,CreateTime Datatime,IsOpen INTEGER)";

       public const string CreateUserInfo = "CREATE TABLE UserInfo(CarteID INTEGER,Carte BLOB)";

       public const string CreateIndividualTask = "CREATE TABLE IndividualTask(ID INTEGER PRIMARY KEY AUTOINCREMENT,Title TEXT,IndividualTaskTime Datatime,Remarks TEXT)";

       public const string CreateRegion = "CREATE TABLE MCC_REGION(REGION_ID INTEGER PRIMARY KEY,REGION_NAME TEXT,POSTCODE TEXT,PARENT_ID INTEGER,LEVEL INTEGER)";
       
           private Solredex.CC.SQLite.SQLiteProvider m_SqlProvider;

           public CreateSqliteDataTable(string path)
        {
            m_SqlProvider = new Solredex.CC.SQLite.SQLiteProvider("Data Source=" + path + ";FailIfMissing=false; ");
        }
           
           /// <summary>
           /// Runs sql with no parameters. The constants have no IF NOT EXISTS, so SQLite raises an
           /// error for a table that already exists.
           /// </summary>
           public void CreateTable(string sql)
           {            
               m_SqlProvider.ExecuteNonQuery(sql, null);
           }

    }
}
