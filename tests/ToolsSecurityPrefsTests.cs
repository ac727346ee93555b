/*
 * Tests for the Tools layout and hit-test helpers, the Security value store and encoders, and
 * UserPrefs, which keeps values in PlayerPrefs under scrambled keys. Security's private statics
 * are cleared with Fresh before the value test, so no earlier value carries over. The preference
 * tests rely on SceneTest emptying PlayerPrefs first, and they check both UserPrefs and raw
 * PlayerPrefs to show where each value is stored.
 */
using System;
using BrireVel;
using UnityEngine;
using Xunit;

public class ToolsSecurityPrefsTests : SceneTest
{
	[Fact]
	public void Layout_helpers_size_and_centre()
	{
		// 25 of 800 gives 200, which matches a percentage. The centres are (800 - 100) / 2 = 350
		// and (600 - 100) / 2 = 250.
		Assert.Equal(200, Tools.GetNewSize(25, 800));
		Assert.Equal(350, Tools.GetCenter_X(100, 800));
		Assert.Equal(250, Tools.GetCenter_Y(100, 600));
	}

	[Fact]
	public void Hit_tests_flip_y_against_the_screen_height()
	{
		// Rect y counts from the top and input y from the bottom, so y is flipped against
		// Screen.height. Touch y 100 becomes 980, inside the rect's 970 to 990, while 980 becomes
		// 100, outside. Mouse x 60 misses a rect spanning 0 to 50.
		Screen.height = 1080;
		Rect rect = new Rect(0, 970, 50, 20);
		Assert.True(Tools.IsToucTexture(rect, new Touch { position = new Vector2(10, 100) }));
		Assert.False(Tools.IsToucTexture(rect, new Touch { position = new Vector2(10, 980) }));
		Assert.True(Tools.IsToucMouseTexture(rect, new Vector2(10, 100)));
		Assert.False(Tools.IsToucMouseTexture(rect, new Vector2(60, 100)));
	}

	[Fact]
	public void Game_values_read_0_unset_and_are_added_to_and_set_each_in_its_own_place()
	{
		// Each of the six values starts at 0. Adding 5, setting 150 + i and adding 25 must leave
		// 175 + i, so set overwrites the earlier add and each value has its own slot. getTimer's
		// result is cast to int for the comparison.
		Fresh(typeof(Security));
		var values = new (Action<int> set, Action<int> add, Func<int> get)[]
		{
			(v => Security.setTimer(v), v => Security.addTimer(v), () => (int)Security.getTimer()),
			(Security.setBall, Security.addBall, Security.getBall),
			(Security.setScore, Security.addScore, Security.getScore),
			(Security.setLevel, Security.addLevel, Security.getLevel),
			(Security.setTourLevel, Security.addTourLevel, Security.getTourLevel),
			(Security.setTourTarget, Security.addTourTarget, Security.getTourTarget),
		};
		for (int i = 0; i < values.Length; i++)
		{
			Assert.Equal(0, values[i].get());
			values[i].add(5);
			values[i].set(150 + i);
			values[i].add(25);
		}
		for (int i = 0; i < values.Length; i++) Assert.Equal(175 + i, values[i].get());
	}

	[Fact]
	public void Security_helpers_encode_hash_and_read_values()
	{
		// secInt, secFloat and secString round-trip through their unSec forms, including a
		// negative int and non-ASCII text, and Md5Sum gives lowercase hex. getString turns null
		// into empty and getInt turns empty into 0.
		Assert.Equal("MTUw", Security.secInt(150));
		Assert.Equal(-42, Security.unSecInt(Security.secInt(-42)));
		Assert.Equal(1.5f, Security.unSecFloat(Security.secFloat(1.5f)));
		Assert.Equal("çarpı", Security.unSecString(Security.secString("çarpı")));
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Security.Md5Sum("abc"));
		Assert.Equal("", Security.getString(null));
		Assert.Equal(0, Security.getInt(""));
		Assert.Equal(12, Security.getInt("12"));
		Assert.Equal(2.5f, Security.getFloat(2.5));
		Assert.True(Security.getBool(true));
	}

	[Fact]
	public void Text_that_is_not_an_encoded_number_throws()
	{
		// Empty text decodes to 0. Encoded non-numeric text, input that is not base64, and getInt
		// on letters all throw FormatException.
		Assert.Equal(0, Security.unSecInt(""));
		Assert.Throws<FormatException>(() => Security.unSecInt(Security.secString("ten")));
		Assert.Throws<FormatException>(() => Security.unSecFloat("not base64!"));
		Assert.Throws<FormatException>(() => Security.getInt("x"));
	}

	[Fact]
	public void Preferences_are_kept_under_scrambled_keys()
	{
		// Values read back through UserPrefs while the plain key stays absent from PlayerPrefs.
		// GetInt returns the given default for a missing key, and DeleteAll clears the scrambled
		// entries.
		UserPrefs.SetInt("level", 3);
		UserPrefs.SetFloat("volume", 0.5f);
		UserPrefs.SetString("name", "Ali");
		Assert.Equal((3, 0.5f, "Ali"), (UserPrefs.GetInt("level"), UserPrefs.GetFloat("volume", 1), UserPrefs.GetString("name")));
		Assert.False(PlayerPrefs.HasKey("level"));
		Assert.True(UserPrefs.HasKey("level"));
		Assert.Equal(7, UserPrefs.GetInt("missing", 7));
		UserPrefs.DeleteAll();
		Assert.False(UserPrefs.HasKey("name"));
	}

	[Fact]
	public void A_plain_key_moves_to_the_scrambled_form_on_first_read()
	{
		// HasKey does not see plain keys, but a typed get reads them, removes the plain key and
		// stores the value under the scrambled key. After that, a read with no default still finds
		// it.
		PlayerPrefs.SetInt("coins", 40);
		PlayerPrefs.SetFloat("speed", 2.5f);
		PlayerPrefs.SetString("car", "jeep");
		Assert.False(UserPrefs.HasKey("coins"));
		Assert.Equal((40, 2.5f, "jeep"), (UserPrefs.GetInt("coins", 0), UserPrefs.GetFloat("speed"), UserPrefs.GetString("car", "")));
		Assert.False(PlayerPrefs.HasKey("coins") || PlayerPrefs.HasKey("speed") || PlayerPrefs.HasKey("car"));
		Assert.True(UserPrefs.HasKey("coins") && UserPrefs.HasKey("speed") && UserPrefs.HasKey("car"));
		Assert.Equal(40, UserPrefs.GetInt("coins"));
	}

	[Fact]
	public void DeleteKey_removes_one_form()
	{
		// With both forms set, the first DeleteKey removes only the scrambled one, so GetInt then
		// reads and moves the plain 2. The second DeleteKey removes what is left.
		UserPrefs.SetInt("coins", 1);
		PlayerPrefs.SetInt("coins", 2);
		UserPrefs.DeleteKey("coins");
		Assert.False(UserPrefs.HasKey("coins"));
		Assert.Equal(2, UserPrefs.GetInt("coins"));
		UserPrefs.DeleteKey("coins");
		Assert.False(UserPrefs.HasKey("coins") || PlayerPrefs.HasKey("coins"));
	}
}
