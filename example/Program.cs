// Saves sync script options, loads them back, turns them into the new options store and prints what came back.
using System;
using System.IO;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.MSSQL.BackCompatibility;
using Quest.Schema.MSSQL.BackCompatibility.Options;
using Quest.Shared.Serialization;
using SqlServer = Quest.Schema.MSSQL.Interfaces.Options;

var options = new SyncScriptOptions { GenerationFilePath = "sync.sql", ExcludePermissions = true };
// SyncScriptOptions is not a String, Version or enum. Its formatter must therefore come from a
// SerializableFormatterAttribute on the class; without one, GetFormatter throws
// NotSupportedException.
Formatter<SyncScriptOptions> formatter = Formatters.GetFormatter<SyncScriptOptions>();

var stream = new MemoryStream();
formatter.SerializeTo(options, new BinaryWriter(stream));
Console.WriteLine($"Saved {stream.Length} bytes.");
// Rewinds the stream to the start. Otherwise reading would begin after the saved bytes and hit the
// end of the stream.
stream.Position = 0;
SyncScriptOptions loaded = formatter.DeserializeFrom(new BinaryReader(stream));

OptionsStorage storage = loaded.Convert();
Console.WriteLine($"Platform: {storage.Platform}");
Console.WriteLine($"GenerationFilePath: {storage.Get(CommonOptions.Model.Sync.GenerationFilePath)}");
// Prints the value set in the storage if there is one, otherwise the default, true.
Console.WriteLine($"IncludeDependentObjects: {storage.Get(CommonOptions.Model.Sync.IncludeDependentObjects)}");
Console.WriteLine($"ExcludePermissions: {storage.Get(SqlServer.Model.Sync.ExcludePermissions)}");
