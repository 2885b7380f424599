/*
 * Checks per-user settings, localised strings, help-file lookup, the product key and host flags
 * against the real registry and a temporary folder. The constructor fixes the host version at 25.0
 * and the language at German. Dispose deletes the current-user test key, each machine key a test
 * created, and the folder. ProductKeys lets tests create exactly the keys that GetProductRootKey
 * looks for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AliasRibbonUI;
using Microsoft.Win32;
using Xunit;
using HostApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

/// <summary>Per-user settings, localised strings, the help file and the host's product key.</summary>
public class SettingsTests : IDisposable
{
    private const string TestKey = "Software\\AliasRibbonUITests";
    private readonly string m_appLocation = Path.Combine(Path.GetTempPath(), "AliasRibbonUITests");
    private readonly List<string> m_machineKeys = new List<string>();

    public SettingsTests()
    {
        HostApplication.Version = new Version(25, 0);
        Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
    }

    public void Dispose()
    {
        Registry.CurrentUser.DeleteSubKeyTree(TestKey, false);
        m_machineKeys.ForEach(key => Registry.LocalMachine.DeleteSubKeyTree(key, false));
        if (Directory.Exists(m_appLocation)) Directory.Delete(m_appLocation, true);
    }

    /// <summary>The keys that GetProductRootKey chooses from, by host version: its own string literals.</summary>
    private static List<string> ProductKeys()
    {
        MethodInfo method = typeof(RibbonUIHelper).GetMethod("GetProductRootKey");
        byte[] il = method.GetMethodBody().GetILAsByteArray();
        List<string> keys = new List<string>();
        // Scans the IL for ldstr (0x72) followed by a 4-byte token whose high byte is 0x70, the
        // user-string table, and resolves each token. The keys therefore come back in the order
        // the method uses them.
        for (int i = 0; i + 4 < il.Length; ++i)
        {
            if (0x72 == il[i] && 0x70 == il[i + 4]) keys.Add(method.Module.ResolveString(BitConverter.ToInt32(il, i + 1)));
        }
        return keys;
    }

    private void CreateProductKey(string key, string appLocation)
    {
        // Recorded before creation so Dispose removes the key even if a later assertion fails; a
        // null appLocation leaves no AppLocation value.
        m_machineKeys.Add(key + RibbonUIHelper.strAliasSubKey);
        using (RegistryKey created = Registry.LocalMachine.CreateSubKey(key + RibbonUIHelper.strAliasSubKey))
        {
            if (null != appLocation) created.SetValue("AppLocation", appLocation);
        }
    }

    [Fact]
    public void StoredSettingsComeBackAndMissingOnesDoNot()
    {
        DataPersistence persistence = new DataPersistence { ProductRootKey = TestKey };
        // With no Key set, Store refuses and returns false.
        Assert.False(persistence.Store(new UIPerData()));

        persistence.Key = "ECUIData";
        UIPerData stored = new UIPerData { m_isLockAspectRatio = false, m_unit = ResizeUnit.UnitMillimeters, m_isVectorUnderlayHLOn = true };
        Assert.True(persistence.Store(stored));
        UIPerData restored = (UIPerData)persistence.Restore();
        // m_isPaintUnderlayMerge keeps its default, so a field left unset must round-trip too.
        Assert.Equal(new object[] { false, ResizeUnit.UnitMillimeters, true, stored.m_isPaintUnderlayMerge },
            new object[] { restored.m_isLockAspectRatio, restored.m_unit, restored.m_isVectorUnderlayHLOn, restored.m_isPaintUnderlayMerge });

        persistence.Key = "CCUIData";
        // A key that was never stored restores as null, not as defaults.
        Assert.Null(persistence.Restore());
    }

    [Fact]
    public void AProductLanguageWithNoSatelliteGetsTheEnglishStrings()
    {
        // keys[4] is the one chosen for version 25. Only an en-US folder exists, so German falls
        // back to English.
        CreateProductKey(ProductKeys()[4], m_appLocation);
        Directory.CreateDirectory(Path.Combine(m_appLocation, "en-US"));

        Assert.Equal("Apply", AliasLocalization.GetString("ActionCommandApply"));
        Assert.Equal("Crop/Expand", AliasLocalization.GetString("EditCanvasExpand"));
    }

    [Fact]
    public void TheHelpFileIsFoundInTheLanguageFolderElseInEnglish()
    {
        CreateProductKey(ProductKeys()[4], m_appLocation);
        foreach (string language in new[] { "en-US", "de-de" })
        {
            Directory.CreateDirectory(Path.Combine(m_appLocation, language));
            File.WriteAllText(Path.Combine(m_appLocation, language, RibbonUIHelper.strHelpfileName), "");
            // en-US is created first, so the first pass checks the fallback; once de-de exists,
            // the language folder wins.
            Assert.Equal(m_appLocation + "\\" + language + "\\" + RibbonUIHelper.strHelpfileName, RibbonUIHelper.GetHelpFileFullPath());
        }
    }

    [Fact]
    public void TheProductKeyFollowsTheHostVersion()
    {
        List<string> keys = ProductKeys();
        // No key exists yet, so the result is empty. Once both exist, version 25 picks keys[4] and
        // 18.2 picks keys[2].
        Assert.Equal("", RibbonUIHelper.GetProductRootKey());

        CreateProductKey(keys[2], null);
        CreateProductKey(keys[4], null);
        Assert.Equal(keys[4] + RibbonUIHelper.strAliasSubKey, RibbonUIHelper.GetProductRootKey());
        HostApplication.Version = new Version(18, 2);
        Assert.Equal(keys[2] + RibbonUIHelper.strAliasSubKey, RibbonUIHelper.GetProductRootKey());
    }

    [Fact]
    public void TheAutomationFlagAndViewportComeFromTheHost()
    {
        HostApplication.SetSystemVariable("*QAFLAGS", (short)0x4001);
        RibbonUIHelper.UpdateQAFLAGS();
        // Only the 0x4000 bit is kept: 0x4001 gives 0x4000, and 0x3fff, which lacks that bit,
        // gives 0.
        Assert.Equal(0x4000, RibbonUIHelper.mnAutomationMode);
        HostApplication.SetSystemVariable("*QAFLAGS", (short)0x3fff);
        RibbonUIHelper.UpdateQAFLAGS();
        Assert.Equal(0, RibbonUIHelper.mnAutomationMode);

        HostApplication.SetSystemVariable("CVPORT", (short)3);
        Assert.Equal(3, RibbonUIHelper.CurrentViewportNumer());
    }
}
