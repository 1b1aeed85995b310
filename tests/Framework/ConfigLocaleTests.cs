/*
 * Checks how Config stacks JSON and dictionary layers and derives URLs and settings from them, and
 * how Locale picks a language and resolves strings with placeholders and fallbacks.
 */
using System;
using System.Collections.Generic;
using Elravan.Evtedor.Resources;
using Elravan.Locale;
using Elravan.Server;
using Elravan.Utils;
using Evtedor.Configuration;
using Xunit;

namespace Tests.Framework {
	[Collection("Framework")]
	public class ConfigLocaleTests {
		[Fact]
		public void ALaterConfigLayerOverridesOnlyItsKeysAndTheUrlTableFollows() {
			var config = Config.Create();
			config.AppendConfig("{\"buildType\":\"Android\",\"baseUrl\":\"http://s/\",\"batch\":\"batch\",\"cdnUrl\":\"http://c/\","
				+ "\"localePath\":\"loc.json\",\"defsPath\":\"defs/main.12.json\",\"manifestPath\":\"manifest.7.json\","
				+ "\"resourceLoaderType\":\"Cdn\",\"requestAttemptsTime\":[1,2.5],\"forceCrash\":\"AfterInit\"}");
			// The dictionary layer replaces only baseUrl and buildType and adds isLoadMenu; cdnUrl
			// and the paths from the first layer stay.
			config.AppendConfig(new Dictionary<string, object> { { "baseUrl", "http://t/" }, { "buildType", "Ios" }, { "isLoadMenu", true } });

			Assert.Equal("http://t/batch", config.GetUrl(UrlType.BatchDev1));
			// Lang, Config and Content are the locale, defs and CDN entries.
			Assert.Equal("http://c/loc.json", config.GetUrl(UrlType.Lang));
			Assert.Equal("http://c/defs/main.12.json", config.GetUrl(UrlType.Config));
			Assert.Equal("http://c/", config.GetUrl(UrlType.Content));
			// The manifest version 7 is read from the name manifest.7.json.
			Assert.Equal(7, config.ManifestVersion);
			Assert.Equal(ResourceLoaderType.Cdn, config.ResourceLoaderType);
			Assert.Equal(Config.CrashType.AfterInit, config.ForceCrash);
			Assert.True(config.IsLoadMenu);
			// The platform is the later buildType, lowercased.
			Assert.Equal("ios", config.Platform);
			// Two retries come from requestAttemptsTime [1,2.5], and retry 1 uses its second
			// entry, 2.5.
			Assert.Equal(2, config.MaxRetries);
			Assert.Equal(2.5f, config.GetRetryDelay(1));
			// A JSON array is refused as a config layer.
			Assert.Throws<FormatException>(() => config.AppendConfig("[1]"));
		}

		[Fact]
		public void LocaleFallsBackToTheDefaultLanguageAndToTheKeyItself() {
			Locale.Uninit();
			Locale.SetSupported(JsonLanguageInfoParser.Parse("[{\"name\":\"English\",\"native\":\"English\",\"shortcut\":\"en\"},"
				+ "{\"name\":\"Russian\",\"native\":\"Russkij\",\"shortcut\":\"ru\"}]"));
			// "de" is not supported, so the second argument "ru" is used.
			Locale.SetCurrent("de", "ru");
			Assert.Equal("Russkij", Locale.Current.Native);
			// With null and the unsupported "fr", the default "en" is used.
			Locale.SetCurrent(null, "fr");
			Assert.Equal("en", Locale.Current.Shortcut);

			Locale.AddStrings(JsonLocaleParser.ParseStrings("{\"hello\":\"Hi {0}\",\"count\":5}", new JsonSerializer()));
			// The later "hello" replaces the earlier one, while the numeric 5 from the first set
			// stays, read back as "5".
			Locale.AddStrings(new Dictionary<string, string> { { "hello", "Hello {0}" } });
			Assert.Equal("Hello Bob", Locale.TryGet("hello", "Bob"));
			Assert.Equal("Hello Ann", "hello".TryGet("Ann"));
			Assert.Equal("5", Locale.TryGet("count"));
			// An unknown key resolves to the key itself, although it is not contained.
			Assert.Equal("no_such_key", Locale.TryGet("no_such_key"));
			Assert.False(Locale.ContainsKey("no_such_key"));
			Assert.Throws<FormatException>(() => JsonLocaleParser.ParseStrings("[\"a\"]", new JsonSerializer()));
			Locale.Uninit();
		}
	}
}
