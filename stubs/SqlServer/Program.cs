class Program { static void Main() { System.Console.WriteLine(new Microsoft.Data.Sqlite.SqliteConnection("Data Source=:memory:").ServerVersion); } }
