/*
 * Builds settings models by hand, passes them through the two version converters and checks the
 * result field by field. The first test covers the step from version 0 to 1 and the second the
 * step from 1 to 2, each checking both carried-over values and the values given to fields the
 * input did not set. The asserts also show which sections are copied into new objects and which
 * are shared by reference. The last test passes each converter a model of the wrong version
 * through the general interface.
 */
using System;
using Fiddler.WebUi.SettingsConversion.Converters;
using Fiddler.WebUi.SettingsConversion.Interfaces;
using Fiddler.WebUi.SettingsConversion.Settings;
using Fiddler.WebUi.SettingsConversion.Settings.ConnectionsSettings;
using Fiddler.WebUi.SettingsConversion.Settings.GatewaySettings;
using Fiddler.WebUi.SettingsConversion.Settings.GeneralSettings;
using Fiddler.WebUi.SettingsConversion.Settings.HttpsSettings;
using Fiddler.WebUi.SettingsConversion.Settings.ToolbarSettings;
using Xunit;

public class SettingsConversionTests
{
    [Fact]
    public void ZeroToFirstCopiesSectionsAndSetsNewOnesOff()
    {
        // https and toolbar are not given, so whatever V1 holds for them comes from the converter.
        var v0 = new SettingsV0
        {
            general = new GeneralSettingsV0 { enableAutoUpdate = true },
            connections = new ConnectionsSettingsV0 { listenPort = 8866, registerAsSystemProxyOnStartup = true },
            gateway = new GatewaySettingsV0 { mode = GatewayModeV0.ManualConfiguration, proxy = "p:1", bypassList = "<local>" },
        };

        // Assert.IsType both checks the runtime type of the converted result and casts it for the
        // field checks below.
        var v1 = Assert.IsType<SettingsV1>(new ZeroToFirstVersionSettingsConverter().Convert(v0));

        Assert.True(v1.general.enableAutoUpdate);
        Assert.Equal(8866, v1.connections.listenPort);
        Assert.True(v1.connections.registerAsSystemProxyOnStartup);
        // The input never sets allowRemoteComputersToConnect, so false here is the value the
        // converter gives that field.
        Assert.False(v1.connections.allowRemoteComputersToConnect);
        // The gateway comes out as a new object with copied fields, unlike the next step, which
        // keeps the same instances.
        Assert.NotSame(v0.gateway, v1.gateway);
        Assert.Equal(GatewayModeV0.ManualConfiguration, v1.gateway.mode);
        Assert.Equal("p:1", v1.gateway.proxy);
        Assert.Equal("<local>", v1.gateway.bypassList);
        // Reading these fields would throw if the sections were null, so this also checks that the
        // converter creates them.
        Assert.False(v1.https.decryptHttpsTraffic);
        Assert.False(v1.toolbar.decode);
    }

    [Fact]
    public void FirstToSecondCopiesSharesAndSetsNewOnes()
    {
        var v1 = new SettingsV1
        {
            general = new GeneralSettingsV0 { enableAutoUpdate = true },
            https = new HttpsSettingsV0 { decryptHttpsTraffic = true },
            connections = new ConnectionsSettingsV1 { listenPort = 9000, allowRemoteComputersToConnect = true },
            gateway = new GatewaySettingsV0 { mode = GatewayModeV0.NoProxy },
            toolbar = new ToolbarSettingsV0 { decode = true },
        };

        var v2 = Assert.IsType<SettingsV2>(new FirstToSecondVersionSettingsConverter().Convert(v1));

        Assert.True(v2.general.enableAutoUpdate);
        // enableAnalytics is not set on the input, yet it comes out true.
        Assert.True(v2.general.enableAnalytics);
        // Assert.Same checks identity: V2 reuses these section objects, so a later change to one
        // shows in both models.
        Assert.Same(v1.https, v2.https);
        Assert.Same(v1.connections, v2.connections);
        Assert.Same(v1.gateway, v2.gateway);
        Assert.True(v2.toolbar.decode);
        // stream is new in this step and starts off, while decode carries over.
        Assert.False(v2.toolbar.stream);
        Assert.True(v2.notifications.isJoinAnalyticsNotificationAlreadyShown);
    }

    [Fact]
    public void ConvertersThrowOnSettingsOfAnotherVersion()
    {
        // Typed as the general interface, so a model of the wrong version can be passed in at all.
        ISettingsConverter<ISettings, ISettings> zeroToFirst = new ZeroToFirstVersionSettingsConverter();
        ISettingsConverter<ISettings, ISettings> firstToSecond = new FirstToSecondVersionSettingsConverter();

        // The expected outcome for a mismatched version is NullReferenceException; any other
        // exception type fails this test.
        Assert.Throws<NullReferenceException>(() => zeroToFirst.Convert(new SettingsV1()));
        Assert.Throws<NullReferenceException>(() => firstToSecond.Convert(new SettingsV0()));
    }
}
