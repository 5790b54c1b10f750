/*
 * Round-trips a data point file from DriverStorage through EXTFile into the settings store,
 * through a saved and reloaded store file, and back into a new DriverStorage. It also checks the
 * stored reference count after AddRefModel and ReleaseModel.
 */
using System;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.GARRITRO_SAPS;
using Xunit;

namespace GARRITRO_SAPS.Tests
{
	public class DriverStorageTests
	{
		[Fact]
		public void DataPointFileIsSavedIntoTheStoreAndLoadedBack()
		{
			DriverSettingsStore store = new DriverSettingsStore();
			EXTFile ext = new EXTFile();
			Assert.True(ext.LoadEXTFile(store, 1));
			DriverStorage storage = new DriverStorage();
			Assert.True(storage.InitNew(ext));
			// An ID above 0x7FFFFFFF checks that the 32-bit object ID comes back unsigned after
			// the round trip.
			ObjectTypeEntry boiler = new ObjectTypeEntry("Boiler", 0xFFFFFFF0, 0x0102);
			boiler.AddMemberInfo("Temp", 0x1F, 6);
			boiler.AddMemberInfo("State", 2, 5);
			storage.AddObjectType(boiler);
			storage.AddObjectType(new ObjectTypeEntry("Pump", 7, 1));
			// The member is added through the entry held by the storage after AddObjectType, and
			// it must still be saved.
			storage.GetObjectTypeEntry(1).AddMemberInfo("Run", 0, 1);
			storage.Name = "Plant";
			// storage.Save writes into the EXTFile, and SaveEXTFile then writes the EXTFile into
			// the store. The model's name is set in between.
			Assert.True(storage.Save(ext));
			ext.SetModelName(storage.Model, storage.Name);
			ext.SaveEXTFile();

			// The store goes through a real file, so the "*model=base64" lines are read back too.
			string path = System.IO.Path.GetTempFileName();
			store.Save(path);
			EXTFile reopened = new EXTFile();
			Assert.True(reopened.LoadEXTFile(DriverSettingsStore.Load(path), 1));
			DriverStorage loaded = new DriverStorage();
			Assert.True(loaded.Load(reopened, storage.Model));

			Assert.Equal("Plant", loaded.Name);
			Assert.Equal(storage.TimeStamp, loaded.TimeStamp);
			Assert.Equal(2, loaded.ObjectTypeCount);
			ObjectTypeEntry first = loaded.GetObjectTypeEntry(0);
			Assert.Equal("Boiler", first.ObjectName);
			Assert.Equal(0xFFFFFFF0, first.ObjectID);
			Assert.Equal(0x0102, first.ObjectType);
			MemberEntry temp = (MemberEntry)first.SortedMemberList[(ushort)0x1F];
			Assert.Equal("Temp", temp.MemberName);
			Assert.Equal(6, temp.DataType);
			// Boiler must come back with its two members and no more.
			Assert.Equal(2, first.SortedMemberList.Count);
			Assert.Equal("Run", ((MemberEntry)loaded.GetObjectTypeEntry(1).SortedMemberList[(ushort)0]).MemberName);
		}

		[Fact]
		public void ReleaseLowersTheStoredRefCountAndSaveGoesPastASlotWithoutData()
		{
			DriverSettingsStore store = new DriverSettingsStore();
			EXTFile ext = new EXTFile();
			Assert.True(ext.LoadEXTFile(store, 1));
			// Model 0 is renamed but holds no data, so the new file goes into model 1.
			ext.SetModelName(0, "Plant");
			DriverStorage storage = new DriverStorage();
			Assert.True(storage.InitNew(ext));
			// There are two AddRefModel calls and one ReleaseModel call, and the reloaded storage
			// must report a count of 1.
			ext.AddRefModel(storage.Model);
			ext.AddRefModel(storage.Model);
			Assert.True(ext.ReleaseModel(storage.Model));
			ext.SaveEXTFile();

			// The rename of model 0, which holds no data, is still written to the store.
			Assert.Equal("0,Plant", store["extfile@model0"]);
			EXTFile reopened = new EXTFile();
			Assert.True(reopened.LoadEXTFile(store, 1));
			DriverStorage loaded = new DriverStorage();
			Assert.True(loaded.Load(reopened, storage.Model));
			Assert.Equal(1u, loaded.RefCount);
		}
	}
}
