/*
 * Checks the game's data: every table proxy that ProxyManager holds, the binary row form, the save
 * across a restart, the three serializer factories, and the start screen's language. Tables()
 * finds the proxies by reflection and feeds the first two tests, and Field reads their public
 * fields by name. Each test runs through Fresh.Run, so statics such as the thread culture end when
 * the test's domain is unloaded. Environment variables belong to the process, so the tests that
 * set them restore them in finally blocks.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using UNetPkg;
using Xunit;

/// <summary>
/// The tables, the save and the texts.
/// </summary>
public class DataTests
{
    /// <summary>
    /// Walks each public static field's type up its base chain until it meets a
    /// FrontTemplateProxy&lt;&gt; construction; fields of other types are skipped. It yields the
    /// proxy instances, not the fields.
    /// </summary>
    static IEnumerable Tables()
    {
        foreach (FieldInfo field in typeof(ProxyManager).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            Type type = field.FieldType;
            // The null check ends the walk past object, so a field whose type never derives from
            // FrontTemplateProxy<> leaves type null.
            while (type != null && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(FrontTemplateProxy<>)))
            {
                type = type.BaseType;
            }
            if (type != null)
            {
                yield return field.GetValue(null);
            }
        }
    }

    /// <summary>
    /// Type.GetField returns null for an unknown name, so a misspelt name fails here with a
    /// NullReferenceException.
    /// </summary>
    static object Field(object proxy, string name)
    {
        return proxy.GetType().GetField(name).GetValue(proxy);
    }

    [Fact]
    public void TheStartBuildsEveryProxyFromItsTable()
    {
        Fresh.Run(() =>
        {
            int tables = 0;
            foreach (object proxy in Tables())
            {
                Assert.Equal(FrontTemplateState.LOADED, Field(proxy, "mResState"));
                Assert.NotEmpty((IList)Field(proxy, "mData"));
                tables++;
            }
            // 19 is the count of table proxies that Tables() finds; adding or removing such a
            // field in ProxyManager changes it.
            Assert.Equal(19, tables);

            Assert.Equal("head_101", ProxyManager.heroDataProxy.GetTemplateById(101).Icon);
            Assert.Equal("beat_1001", ProxyManager.cottageDataProxy.GetTemplateById(1001).musicbeat);
            Assert.Equal(201, ProxyManager.shopDataProxy.GetTemplateById(1).Itemsid);
            Assert.Equal(10, ProxyManager.dataConfigDataProxy.PowerLimit);
            Assert.Equal(80, ProxyManager.VipSubscriptionDataProxy.DiamondVIPDiscount);

            // On a device whose locale writes decimals with a comma, the tables read as written.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // InitDataProxy reloads every table under the comma-decimal culture; the next two
            // asserts would fail if a value were parsed with the locale's separator.
            ProxyManager.InitDataProxy();
            Assert.Equal(1.5f, ProxyManager.buffDataProxy.GetTemplateById(1).Effect);
            Assert.Equal(0.5f, ProxyManager.giftDataProxy.GetTemplateByIndex(0).Discount);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    /// <summary>
    /// Every table written in the binary row form, several rows to a buffer, loads back as the same
    /// rows from a .bytes table.
    /// </summary>
    [Fact]
    public void EveryTableRoundTripsThroughTheBinaryRowForm()
    {
        Fresh.Run(() =>
        {
            // The .bytes files go under the persistent folder, and UNITY_RESOURCES_PATH points the
            // loader there. The old value is put back in finally because the variable belongs to
            // the whole process.
            string root = Path.Combine(Application.persistentDataPath, "Resources");
            Directory.CreateDirectory(Path.Combine(root, "Data"));
            string resources = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
            Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", root);
            try
            {
                foreach (object proxy in Tables())
                {
                    byte[] written = Write((IList)Field(proxy, "mData"));
                    // The file name and the copy's mName are the same, so LoadTable reads back
                    // exactly the file just written.
                    string name = "Binary" + Field(proxy, "mName");
                    File.WriteAllBytes(Path.Combine(root, "Data", name + ".bytes"), written);

                    // A new instance of the same proxy type is loaded, so the original's rows are
                    // never overwritten.
                    object copy = Activator.CreateInstance(proxy.GetType());
                    copy.GetType().GetField("mName").SetValue(copy, name);
                    ProxyManager.LoadTable(copy);

                    IList rows = (IList)Field(copy, "mData");
                    Assert.Equal(((IList)Field(proxy, "mData")).Count, rows.Count);
                    // Writing the loaded rows again and comparing bytes checks every field, which
                    // a row count alone cannot.
                    Assert.Equal(written, Write(rows));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", resources);
            }
        });
    }

    /// <summary>
    /// Every row is written into one writer in turn, so one buffer holds several rows. Each row
    /// type needs a ToDataSteamWriter method, or GetMethod returns null and the Invoke throws.
    /// </summary>
    static byte[] Write(IList rows)
    {
        ByteStreamWriter writer = new ByteStreamWriter();
        foreach (object row in rows)
        {
            row.GetType().GetMethod("ToDataSteamWriter").Invoke(row, new object[] { writer });
        }
        return writer.GetBuffer();
    }

    [Fact]
    public void GoldAndMissionsSurviveARestart()
    {
        Fresh.Run(() =>
        {
            PlayerData data = PlayerDataPrefs.GetSingleton().GetPlayerData();
            // The first start deals the day's missions before the town loads.
            Assert.Equal(3, data.tasks.Count);
            // The town is entered before the changes, so the save that follows is made from inside
            // the town.
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            ProxyManager.playerDataProxy.GoldChange(-1234);
            data.tasks[0].Finish();
            // Saved explicitly before the domain unloads; anything unsaved is lost with it.
            Utility.SaveData();
        });
        // Again keeps the same save folder but starts a new domain, so only what SaveData wrote
        // can come back.
        Fresh.Again(() =>
        {
            PlayerData data = PlayerDataPrefs.GetSingleton().GetPlayerData();
            // NewDay is 0, so the restart does not deal new missions and task 0 is still the
            // finished one.
            Assert.Equal(0, data.NewDay);
            Assert.True(data.tasks[0].IsFinished());
            Assert.Equal(101, ProxyManager.heroGameDataProxy.GetMainHero().templateid);
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.Contains("UITitle/LabelGold: 1234", Fresh.Do("show"));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    /// <summary>
    /// Binary, Soap and Xml each write the save with its lists and read it back.
    /// </summary>
    [Fact]
    public void EachSerializerFactoryWritesAndReadsTheSaveBack()
    {
        Fresh.Run(() =>
        {
            PlayerData data = PlayerDataPrefs.GetSingleton().GetPlayerData();
            data.MainPlayer.gold = 777;
            data.heroes.Add(new HeroData(201) { Trail = 1 });
            data.pets.Add(new PetData(1));
            data.AddItem(3, 2);
            data.CottageDataEasy.Add(new CottageData { cottageID = 1001, task = new int[] { 1, 0, 1 } });
            data.LevelDieCounts.Add(new LevelDieCount());
            data.tasks[1].Finish();

            foreach (ISerializeFactory factory in new ISerializeFactory[] { new BinarySerializeFactory(), new SoapSerializeFactory(), new XmlSerializeFactory() })
            {
                // Each factory writes to its own file, named after its type, so no reader sees
                // another factory's output.
                string path = Path.Combine(Application.persistentDataPath, factory.GetType().Name);
                factory.CreateSerialize().Serialize(path, data);
                PlayerData back = factory.CreateSerialize().Deserialize<PlayerData>(path);

                Assert.Equal(777, back.MainPlayer.gold);
                // 101 is the starting main hero (see the restart test); 201 is the hero added
                // above, with its Trail kept.
                Assert.Equal(new[] { 101, 201 }, back.heroes.ConvertAll(x => x.templateid));
                Assert.Equal(1, back.heroes[1].Trail);
                Assert.Equal(1, back.pets[0].templateid);
                Assert.Equal(2, back.GetItemCount(3));
                Assert.Equal(new[] { 1, 0, 1 }, back.CottageDataEasy[0].task);
                Assert.Single(back.LevelDieCounts);
                // loginReward is compared with whatever the new save holds, not with a fixed
                // value.
                Assert.Equal(data.loginReward, back.loginReward);
                Assert.Equal(data.tasks.ConvertAll(x => x.taskId), back.tasks.ConvertAll(x => x.taskId));
                Assert.True(back.tasks[1].IsFinished());
                Assert.Equal(data.DailyTaskDataList.Count, back.DailyTaskDataList.Count);
            }
        });
    }

    [Fact]
    public void TheStartScreenSpeaksTheSystemLanguage()
    {
        // Set before Run so the new domain reads it when the game starts; cleared in finally
        // because it is process-wide.
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "ChineseSimplified");
        try
        {
            Fresh.Run(() =>
            {
                Assert.Contains("UIMain/btnStart/btnText: 点击开始", Fresh.Do("show"));
                // A text with no Chinese entry falls back to English.
                Assert.Equal("Easy", Utility.GetString(TEXT_DEFINES.ID.UI_text_20));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null);
        }
    }
}
