/*
 * Holds built-in JSON templates for each supported tag firmware version and turns a JSON document
 * or a version key into the matching model object. Version keys come in three forms: full titles
 * such as "v0.0.3 sWLE" or "v1.0.2sWELA", short prefixes such as "v0.0.5" used in the version
 * list, and bare numbers such as "2.1.0". getVersions and getVersionsNames turn a listed entry
 * into the full keys that the template getters and the create methods compare against. getConfig
 * and getTag read the "title" through getFirmwareVersion and pick a typed class from it, with a
 * default type when nothing matches. The remaining methods classify raw JSON by substring tests,
 * dispatch single-field checks to rule classes, and list sensor formats per hardware type and
 * firmware.
 */
#region Using

using System;
using System.Collections.Generic;
using ZalriTix.TorbeRa.Bluetooth.Rules;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Synovio.Configuration;
using ZalriTix.TorbeRa.Synovio.Configuration.V100;
using ZalriTix.TorbeRa.Synovio.Configuration.V110;
using ZalriTix.TorbeRa.Synovio.Configuration.V200;

#endregion

namespace ZalriTix.TorbeRa.Synovio
{
	/// <summary>
	/// The constructor is private, so code outside the class reaches instance members only through
	/// getInstance; getFirmwareVersion is static and can be called without an instance.
	/// </summary>
	public class TagWleFactory
	{
		#region Constantes

		/// <summary>
		/// Full titles for the three oldest versions. The factories compare these with Equals, so
		/// the text after "v0.0.x", including the space before "sWLE", must match exactly.
		/// </summary>
		private const string KEY_VERSION_0_0_1 = "v0.0.1 sWLE";
		private const string KEY_VERSION_0_0_2 = "v0.0.2 sWLE";
		private const string KEY_VERSION_0_0_3 = "v0.0.3 sWLE";
		/// <summary>
		/// From 0.0.4 on, a version is recognised by containing both a prefix and a suffix rather
		/// than by equality, so "v0.0.4ID sWLE" and "v0.0.4S sWLE" both satisfy the 0.0.4 pair. The
		/// suffix is "sWLE" up to 0.0.6 and "sWELA" for the 1.0.x line.
		/// </summary>
		private const string KEY_VERSION_0_0_4_PREFIX = "v0.0.4";
		private const string KEY_VERSION_0_0_4_SUFFIX = "sWLE";
		private const string KEY_VERSION_0_0_5_PREFIX = "v0.0.5";
		private const string KEY_VERSION_0_0_5_SUFFIX = "sWLE";
		private const string KEY_VERSION_0_0_6_PREFIX = "v0.0.6";
		private const string KEY_VERSION_0_0_6_SUFFIX = "sWLE";
		/// <summary>
		/// The 1.0.x titles have no space before the suffix ("v1.0.0sWELA"). The Contains tests
		/// still match because the prefix and the suffix are checked separately.
		/// </summary>
		private const string KEY_VERSION_1_0_0_PREFIX = "v1.0.0";
		private const string KEY_VERSION_1_0_0_SUFFIX = "sWELA";
		private const string KEY_VERSION_1_0_1_PREFIX = "v1.0.1";
		private const string KEY_VERSION_1_0_1_SUFFIX = "sWELA";
		private const string KEY_VERSION_1_0_2_PREFIX = "v1.0.2";
		private const string KEY_VERSION_1_0_2_SUFFIX = "sWELA";
		private const string KEY_VERSION_1_0_3_PREFIX = "v1.0.3";
		private const string KEY_VERSION_1_0_3_SUFFIX = "sWELA";
		/// <summary>
		/// Prefixes from 1.1.0 on have no suffix partner. getVersionsNames is the only method here
		/// that reads them, and it maps each one to the bare key without the leading "v".
		/// </summary>
		private const string KEY_VERSION_1_1_0_PREFIX = "v1.1.0";
		private const string KEY_VERSION_2_0_0_PREFIX = "v2.0.0";
		private const string KEY_VERSION_2_1_0_PREFIX = "v2.1.0";
		private const string KEY_VERSION_2_1_1_PREFIX = "v2.1.1";
		private const string KEY_VERSION_2_1_2_PREFIX = "v2.1.2";
		private const string KEY_VERSION_2_2_0_PREFIX = "v2.2.0";
		private const string KEY_VERSION_2_2_1_PREFIX = "v2.2.1";
		private const string KEY_VERSION_2_2_2_PREFIX = "v2.2.2";
		private const string KEY_VERSION_2_2_4_PREFIX = "v2.2.4";
		private const string KEY_VERSION_3_0_0_PREFIX = "v3.0.0";
		private const string KEY_VERSION_3_0_1_PREFIX = "v3.0.1";
		private const string KEY_VERSION_3_0_2_PREFIX = "v3.0.2";
		private const string KEY_VERSION_3_1_0_PREFIX = "v3.1.0";
		/// <summary>
		/// Schema template for 0.0.1. Each property gives a type ("str" or "bool") and an init
		/// value, under a "title" that getFirmwareVersion reads back as the version. The field
		/// names contain spaces ("Node Role", "Network Channel", "Network ID"), and isWle looks for
		/// those spaced names.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V001 = "{\"title\":\"v0.0.1 sWLE\",\"properties\":{\"Name\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":true},\"Node Role\":{\"type\":\"str\",\"init\":\"01\"},\"Network Channel\":{\"type\":\"str\",\"init\":\"17\"},\"Network ID\":{\"type\":\"str\",\"init\":\"ABCDEF\"},\"RTLS\":{\"type\":\"bool\",\"init\":true}}}";
		/// <summary>
		/// Values template for 0.0.1: a flat object keyed like the schema, holding plain values
		/// instead of type descriptions.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V001 = "{\"Name\":\"E47E17\",\"EN\":true,\"Node Role\":\"02\",\"Network Channel\":\"11\",\"Network ID\":\"00DCBB\",\"RTLS\":true}";
		/// <summary>
		/// The 0.0.2 schema and values are the same as 0.0.1 apart from the title.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V002 = "{\"title\":\"v0.0.2 sWLE\",\"properties\":{\"Name\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":true},\"Node Role\":{\"type\":\"str\",\"init\":\"01\"},\"Network Channel\":{\"type\":\"str\",\"init\":\"17\"},\"Network ID\":{\"type\":\"str\",\"init\":\"ABCDEF\"},\"RTLS\":{\"type\":\"bool\",\"init\":true}}}";
		private const string STR_JSON_DEFAUTL_VALUES_V002 = "{\"Name\":\"E47E17\",\"EN\":true,\"Node Role\":\"02\",\"Network Channel\":\"11\",\"Network ID\":\"00DCBB\",\"RTLS\":true}";
		/// <summary>
		/// The 0.0.3 schema renames the network fields without spaces (NodeRole, NetChan, NetId).
		/// It adds integer fields with "min"/"max" bounds, for example Period from 15 to 1800 with
		/// init 300, and an enum list for Power.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V003 = "{\"title\":\"v0.0.3 sWLE\",\"properties\":{\"Name\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":true}," +
		                                                    "\"NodeRole\":{\"type\":\"str\",\"init\":\"01\"},\"NetChan\":{\"type\":\"str\",\"init\":\"17\"},\"NetId\":{\"type\":\"str\",\"init\":\"ABCDEF\"},\"RTLS\":{\"type\":\"bool\",\"init\":true}," +
		                                                    "\"Period\":{\"type\":\"int\",\"min\":15,\"max\":1800,\"init\":300},\"LSEN\":{\"type\":\"bool\",\"init\":true},\"LongSleepTime\":{\"type\":\"int\",\"min\":5,\"max\":10080,\"init\":5},\"BLEadv\":{\"type\":\"bool\",\"init\":false},\"BLEname\":{\"type\":\"str\",\"init\":\"BLUE TAG ID WPE\"},\"Power\":{\"type\":\"int\",\"enum\":[-8,-4,0,4],\"init\":0},\"AdvRec\":{\"type\":\"int\",\"min\":100,\"max\":10000,\"init\":1000}}}";
		/// <summary>
		/// Values for 0.0.3. Every key here also appears as a property in the 0.0.3 schema.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V003 = "{\"Name\":\"B699ED\",\"EN\":true,\"NodeRole\":\"41\",\"NetChan\":\"11\",\"NetId\":\"00ABCD\"," +
		                                                    "\"RTLS\":true,\"Period\":300,\"LSEN\":true,\"LongSleepTime\":5,\"BLEadv\":false,\"BLEname\":\"BLUE TAG ID WPE\",\"Power\":0,\"AdvRec\":1000}";
		/// <summary>
		/// The 0.0.4 identification schema has the same properties as 0.0.3; only the title
		/// differs, with its "ID" marker between the version and "sWLE".
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V004_ID = "{\"title\":\"v0.0.4ID sWLE\",\"properties\":{\"Name\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":true}," +
		                                                       "\"NodeRole\":{\"type\":\"str\",\"init\":\"01\"},\"NetChan\":{\"type\":\"str\",\"init\":\"17\"},\"NetId\":{\"type\":\"str\",\"init\":\"ABCDEF\"},\"RTLS\":{\"type\":\"bool\",\"init\":true}," +
		                                                       "\"Period\":{\"type\":\"int\",\"min\":15,\"max\":1800,\"init\":300},\"LSEN\":{\"type\":\"bool\",\"init\":true},\"LongSleepTime\":{\"type\":\"int\",\"min\":5,\"max\":10080,\"init\":5},\"BLEadv\":{\"type\":\"bool\",\"init\":false},\"BLEname\":{\"type\":\"str\",\"init\":\"BLUE TAG ID WPE\"},\"Power\":{\"type\":\"int\",\"enum\":[-8,-4,0,4],\"init\":0},\"AdvRec\":{\"type\":\"int\",\"min\":100,\"max\":10000,\"init\":1000}}}";
		/// <summary>
		/// Values for the 0.0.4 identification variant; the content is the same as the 0.0.3
		/// values.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V004_ID = "{\"Name\":\"B699ED\",\"EN\":true,\"NodeRole\":\"41\",\"NetChan\":\"11\",\"NetId\":\"00ABCD\"," +
		                                                       "\"RTLS\":true,\"Period\":300,\"LSEN\":true,\"LongSleepTime\":5,\"BLEadv\":false,\"BLEname\":\"BLUE TAG ID WPE\",\"Power\":0,\"AdvRec\":1000}";
		/// <summary>
		/// The 0.0.4 sensor variant replaces the BLE properties (BLEadv, BLEname, Power, AdvRec)
		/// with a Format enum listing sensor kinds and a string AccThres.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V004_SENSORS = "{\"title\":\"v0.0.4S sWLE\",\"properties\":{\"Name\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":true}," +
		                                                            "\"NodeRole\":{\"type\":\"str\",\"init\":\"01\"},\"NetChan\":{\"type\":\"str\",\"init\":\"17\"},\"NetId\":{\"type\":\"str\",\"init\":\"ABCDEF\"},\"RTLS\":{\"type\":\"bool\",\"init\":true}," +
		                                                            "\"Period\":{\"type\":\"int\",\"min\":15,\"max\":1800,\"init\":300},\"LSEN\":{\"type\":\"bool\",\"init\":true},\"LongSleepTime\":{\"type\":\"int\",\"min\":5,\"max\":10080,\"init\":5},\"Format\":{\"type\":\"str\",\"enum\":[\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"IN TOR\",\"OUT TOR\",\"IN CMPT\",\"IN AN\",\"PIR\"],\"init\":\"T\"},\"AccThres\":{\"type\":\"str\",\"init\":\"0100\"}}}";
		/// <summary>
		/// Values for the 0.0.4 sensor variant, keyed like its schema.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V004_SENSORS = "{\"Name\":\"B699ED\",\"EN\":true,\"NodeRole\":\"41\",\"NetChan\":\"11\",\"NetId\":\"00ABCD\"," +
		                                                            "\"RTLS\":true,\"Period\":300,\"LSEN\":true,\"LongSleepTime\":5,\"Format\":\"T\",\"AccThres\":\"0100\"}";
		/// <summary>
		/// The 0.0.5 identification schema drops LSEN and LongSleepTime and adds NodeRoleFlag and a
		/// Mode integer bounded 1 to 4. RTLS moves ahead of NodeRole in the property order.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V005_ID = "{\"title\":\"v0.0.5ID sWLE\",\"properties\":{\"Name\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":true}," +
		                                                       "\"RTLS\":{\"type\":\"bool\",\"init\":true},\"NodeRole\":{\"type\":\"str\",\"init\":\"01\"},\"NodeRoleFlag\":{\"type\":\"str\",\"init\":\"40\"},\"NetChan\":{\"type\":\"str\",\"init\":\"17\"},\"NetId\":{\"type\":\"str\",\"init\":\"00ABCD\"},\"Mode\":{\"type\":\"int\",\"min\":1,\"max\":4,\"init\":2}," +
		                                                       "\"Period\":{\"type\":\"int\",\"min\":15,\"max\":1800,\"init\":300},\"BLEadv\":{\"type\":\"bool\",\"init\":false}," +
		                                                       "\"BLEname\":{\"type\":\"str\",\"init\":\"BLUE TAG ID WPE\"},\"Power\":{\"type\":\"int\",\"enum\":[-8,-4,0,4],\"init\":0},\"AdvRec\":{\"type\":\"int\",\"min\":100,\"max\":10000,\"init\":1000}}}";
		/// <summary>
		/// Values for 0.0.5 identification; Mode 4 lies inside the schema's 1 to 4 range.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V005_ID = "{\"Name\":\"44B152\",\"EN\":true,\"RTLS\":true,\"NodeRole\":\"01\",\"NodeRoleFlag\":\"00\",\"NetChan\":\"11\",\"NetId\":\"00ABCD\"," +
		                                                       "\"Mode\":4,\"Period\":300,\"BLEadv\":false,\"BLEname\":\"BLUE TAG ID WPE\",\"Power\":0,\"AdvRec\":1000}";
		/// <summary>
		/// The 0.0.6 schema is the same as 0.0.5 except for the title and two init values:
		/// NodeRoleFlag is "00" instead of "40" and Mode is 4 instead of 2.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V006_ID = "{\"title\":\"v0.0.6ID sWLE\",\"properties\":{\"Name\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":true}," +
		                                                       "\"RTLS\":{\"type\":\"bool\",\"init\":true},\"NodeRole\":{\"type\":\"str\",\"init\":\"01\"},\"NodeRoleFlag\":{\"type\":\"str\",\"init\":\"00\"},\"NetChan\":{\"type\":\"str\",\"init\":\"17\"},\"NetId\":{\"type\":\"str\",\"init\":\"00ABCD\"},\"Mode\":{\"type\":\"int\",\"min\":1,\"max\":4,\"init\":4}," +
		                                                       "\"Period\":{\"type\":\"int\",\"min\":15,\"max\":1800,\"init\":300},\"BLEadv\":{\"type\":\"bool\",\"init\":false}," +
		                                                       "\"BLEname\":{\"type\":\"str\",\"init\":\"BLUE TAG ID WPE\"},\"Power\":{\"type\":\"int\",\"enum\":[-8,-4,0,4],\"init\":0},\"AdvRec\":{\"type\":\"int\",\"min\":100,\"max\":10000,\"init\":1000}}}";
		/// <summary>
		/// Values for 0.0.6, with the same content as the 0.0.5 values.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V006_ID = "{\"Name\":\"44B152\",\"EN\":true,\"RTLS\":true,\"NodeRole\":\"01\",\"NodeRoleFlag\":\"00\",\"NetChan\":\"11\",\"NetId\":\"00ABCD\"," +
		                                                       "\"Mode\":4,\"Period\":300,\"BLEadv\":false,\"BLEname\":\"BLUE TAG ID WPE\",\"Power\":0,\"AdvRec\":1000}";
		/// <summary>
		/// The 1.0.0 schema switches to short keys (Id, Class, Role, Chan, Add, Pmin, Pmax, Thres,
		/// EB, Name, Rec, Pwr). Class is an integer bounded 249 to 255, and Pmin and Pmax run from
		/// 1 to 1440. isWle recognises this family by the EB, Rec and Pwr keys.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V100_ID = "{\"title\":\"v1.0.0sWELA\",\"properties\":{\"Id\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":false},\"Class\":{\"type\":\"int\",\"min\":249,\"max\":255,\"init\":249},\"Role\":{\"type\":\"str\",\"init\":\"01\"}," +
		                                                       "\"Mode\":{\"type\":\"int\",\"min\":1,\"max\":4,\"init\":2},\"Chan\":{\"type\":\"str\",\"init\":\"04\"},\"Add\":{\"type\":\"str\",\"init\":\"001234\"},\"Pmin\":{\"type\":\"int\",\"min\":1,\"max\":1440,\"init\":5}," +
		                                                       "\"Pmax\":{\"type\":\"int\",\"min\":1,\"max\":1440,\"init\":1440},\"Thres\":{\"type\":\"str\",\"init\":\"0100\"}," +
		                                                       "\"EB\":{\"type\":\"int\",\"min\":0,\"max\":2,\"init\":0},\"Name\":{\"type\":\"str\",\"init\":\"BLUETAGIDMESH\"}," +
		                                                       "\"Rec\":{\"type\":\"int\",\"min\":1,\"max\":10,\"init\":1},\"Pwr\":{\"type\":\"int\",\"enum\":[-8,-4,0,4],\"init\":0}}}";
		/// <summary>
		/// Values for 1.0.0. Name here is "BLUETAG ID MESH" with spaces, while the schema's init is
		/// "BLUETAGIDMESH".
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V100_ID = "{\"Id\":\"5D625C\",\"EN\":false,\"Class\":249,\"Role\":\"41\",\"Mode\":2,\"Chan\":\"04\",\"Add\":\"001234\",\"Pmin\":5,\"Pmax\":1440," +
		                                                       "\"Thres\":\"0100\",\"EB\":0,\"Name\":\"BLUETAG ID MESH\",\"Rec\":1,\"Pwr\":0}";
		/// <summary>
		/// From 1.0.1 the schema adds Format and ENRTLS, turns Class into a string enum and Role
		/// into an enum of four codes, and widens Pmin and Pmax to 15 to 64800 with init 300.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V101_ID = "{\"title\":\"v1.0.1sWELA\",\"properties\":{\"Id\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":false}," +
		                                                       "\"Format\":{\"type\":\"str\",\"enum\":[\"ID\",\"T\",\"RHT\",\"DI\",\"DO\",\"AT\",\"MAG\"],\"init\":\"ID\"},\"ENRTLS\":{\"type\":\"bool\",\"init\":false},\"Class\":{\"type\":\"str\",\"enum\":[\"F9\",\"FA\",\"FB\",\"FC\",\"FD\",\"FE\",\"FF\"],\"init\":\"FA\"}" +
		                                                       ",\"Role\":{\"type\":\"str\",\"enum\":[\"01\",\"02\",\"41\",\"42\"],\"init\":\"02\"},\"Mode\":{\"type\":\"int\",\"min\":1,\"max\":4,\"init\":2},\"Chan\":{\"type\":\"str\",\"init\":\"04\"},\"Add\":{\"type\":\"str\",\"init\":\"123ADD\"},\"Pmin\":{\"type\":\"int\",\"min\":15,\"max\":64800,\"init\":300}" +
		                                                       ",\"Pmax\":{\"type\":\"int\",\"min\":15,\"max\":64800,\"init\":300},\"Thres\":{\"type\":\"str\",\"init\":\"0050\"}," +
		                                                       "\"EB\":{\"type\":\"int\",\"min\":0,\"max\":2,\"init\":0},\"Name\":{\"type\":\"str\",\"init\":\"BLUETAGID ELAWP\"}," +
		                                                       "\"Rec\":{\"type\":\"int\",\"min\":1,\"max\":10,\"init\":1},\"Pwr\":{\"type\":\"int\",\"enum\":[-8,-4,0,4],\"init\":0}}}";
		/// <summary>
		/// Values for 1.0.1; each key matches a 1.0.1 schema property.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V101_ID = "{\"Id\":\"430D8A\",\"EN\":false,\"Format\":\"ID\",\"ENRTLS\":false,\"Class\":\"FA\"," +
		                                                       "\"Role\":\"02\",\"Mode\":2,\"Chan\":\"04\",\"Add\":\"123ADD\",\"Pmin\":300,\"Pmax\":300,\"Thres\":\"0050\"," +
		                                                       "\"EB\":0,\"Name\":\"BLUETAGID ELAWP\",\"Rec\":1,\"Pwr\":0}";
		/// <summary>
		/// The 1.0.2 schema is the same as 1.0.1 apart from the title.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V102_ID = "{\"title\":\"v1.0.2sWELA\",\"properties\":{\"Id\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":false}," +
		                                                       "\"Format\":{\"type\":\"str\",\"enum\":[\"ID\",\"T\",\"RHT\",\"DI\",\"DO\",\"AT\",\"MAG\"],\"init\":\"ID\"},\"ENRTLS\":{\"type\":\"bool\",\"init\":false},\"Class\":{\"type\":\"str\",\"enum\":[\"F9\",\"FA\",\"FB\",\"FC\",\"FD\",\"FE\",\"FF\"],\"init\":\"FA\"}" +
		                                                       ",\"Role\":{\"type\":\"str\",\"enum\":[\"01\",\"02\",\"41\",\"42\"],\"init\":\"02\"},\"Mode\":{\"type\":\"int\",\"min\":1,\"max\":4,\"init\":2},\"Chan\":{\"type\":\"str\",\"init\":\"04\"},\"Add\":{\"type\":\"str\",\"init\":\"123ADD\"},\"Pmin\":{\"type\":\"int\",\"min\":15,\"max\":64800,\"init\":300}" +
		                                                       ",\"Pmax\":{\"type\":\"int\",\"min\":15,\"max\":64800,\"init\":300},\"Thres\":{\"type\":\"str\",\"init\":\"0050\"}," +
		                                                       "\"EB\":{\"type\":\"int\",\"min\":0,\"max\":2,\"init\":0},\"Name\":{\"type\":\"str\",\"init\":\"BLUETAGID ELAWP\"}," +
		                                                       "\"Rec\":{\"type\":\"int\",\"min\":1,\"max\":10,\"init\":1},\"Pwr\":{\"type\":\"int\",\"enum\":[-8,-4,0,4],\"init\":0}}}";
		/// <summary>
		/// Values for 1.0.2, identical in content to the 1.0.1 values.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V102_ID = "{\"Id\":\"430D8A\",\"EN\":false,\"Format\":\"ID\",\"ENRTLS\":false,\"Class\":\"FA\"," +
		                                                       "\"Role\":\"02\",\"Mode\":2,\"Chan\":\"04\",\"Add\":\"123ADD\",\"Pmin\":300,\"Pmax\":300,\"Thres\":\"0050\"," +
		                                                       "\"EB\":0,\"Name\":\"BLUETAGID ELAWP\",\"Rec\":1,\"Pwr\":0}";
		/// <summary>
		/// The 1.0.3 schema is identical to 1.0.1 and 1.0.2 apart from the title. It is also what
		/// getDefaultJsonConfig returns for any key it does not recognise.
		/// </summary>
		private const string STR_JSON_DEFAUTL_CONFIG_V103_ID = "{\"title\":\"v1.0.3sWELA\",\"properties\":{\"Id\":{\"type\":\"str\",\"init\":\"123456\"},\"EN\":{\"type\":\"bool\",\"init\":false}," +
		                                                       "\"Format\":{\"type\":\"str\",\"enum\":[\"ID\",\"T\",\"RHT\",\"DI\",\"DO\",\"AT\",\"MAG\"],\"init\":\"ID\"},\"ENRTLS\":{\"type\":\"bool\",\"init\":false},\"Class\":{\"type\":\"str\",\"enum\":[\"F9\",\"FA\",\"FB\",\"FC\",\"FD\",\"FE\",\"FF\"],\"init\":\"FA\"}" +
		                                                       ",\"Role\":{\"type\":\"str\",\"enum\":[\"01\",\"02\",\"41\",\"42\"],\"init\":\"02\"},\"Mode\":{\"type\":\"int\",\"min\":1,\"max\":4,\"init\":2},\"Chan\":{\"type\":\"str\",\"init\":\"04\"},\"Add\":{\"type\":\"str\",\"init\":\"123ADD\"},\"Pmin\":{\"type\":\"int\",\"min\":15,\"max\":64800,\"init\":300}" +
		                                                       ",\"Pmax\":{\"type\":\"int\",\"min\":15,\"max\":64800,\"init\":300},\"Thres\":{\"type\":\"str\",\"init\":\"0050\"}," +
		                                                       "\"EB\":{\"type\":\"int\",\"min\":0,\"max\":2,\"init\":0},\"Name\":{\"type\":\"str\",\"init\":\"BLUETAGID ELAWP\"}," +
		                                                       "\"Rec\":{\"type\":\"int\",\"min\":1,\"max\":10,\"init\":1},\"Pwr\":{\"type\":\"int\",\"enum\":[-8,-4,0,4],\"init\":0}}}";
		/// <summary>
		/// Values for 1.0.3, returned by the parameterless getDefaultJsonValues and by the fallback
		/// of its keyed overload.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V103_ID = "{\"Id\":\"430D8A\",\"EN\":false,\"Format\":\"ID\",\"ENRTLS\":false,\"Class\":\"FA\"," +
		                                                       "\"Role\":\"02\",\"Mode\":2,\"Chan\":\"04\",\"Add\":\"123ADD\",\"Pmin\":300,\"Pmax\":300,\"Thres\":\"0050\"," +
		                                                       "\"EB\":0,\"Name\":\"BLUETAGID ELAWP\",\"Rec\":1,\"Pwr\":0}";

		/// <summary>
		/// From 1.1.0 on, schema and values share one document: each property holds an "init" and a
		/// "value", ranges use "minimum"/"maximum", choices use "items", and a top-level "info"
		/// carries "WP_FW". The title is a bare "1.1.0" without the "v". Segments marked with $ are
		/// interpolated strings with no placeholders, so each "{{" or "}}" yields one brace, and
		/// the final "}}}}}}" yields the three braces that close Pwr, properties and the root.
		/// Unmarked segments use single braces, and any edit must follow the rule of its own
		/// segment.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V110 = "{\"title\":\"1.1.0\",\"info\":\"WP_FW\"," +
			"\"properties\":{\"Id\":{\"init\":1193046,\"value\":637631},\"Add\":{\"init\":1194717,\"value\":1194717},\"Chan\":{\"init\":4,\"value\":4},\"Class\":{\"minimum\":249,\"maximum\":255,\"init\":249,\"value\":249}," +
			"\"EN\":{\"init\":0,\"value\":0},\"Role\":{\"items\":[\"ANCHOR\",\"TAG NRLS\",\"TAG AS\",\"AUTOROLE\"],\"init\":\"AUTOROLE\",\"value\":\"AUTOROLE\"},\"Pmin\":{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":300}," +
			$"\"Pmax\":{{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":300}},\"Format\":{{\"items\":[\"NA\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"AI\",\"Digi IN\",\"Digi OUT\",\"AT\"],\"init\":\"NA\",\"value\":\"NA\"}}," +
			$"\"Thres\":{{\"minimum\":32,\"maximum\":8000,\"init\":1000,\"value\":1000}},\"EB\":{{\"items\":[0,1,2],\"init\":0,\"value\":0}},\"Name\":{{\"init\":\"BLE_WP_123456  \",\"value\":\"BLE_WP_09BABF\"}}," +
			$"\"Rec\":{{\"minimum\":1,\"maximum\":10,\"init\":3,\"value\":1}},\"Pwr\":{{\"items\":[-8,-4,0,4],\"init\":0,\"value\":0}}}}}}";

		/// <summary>
		/// The 2.0.0 template is the same as 1.1.0 apart from the title.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V200 = "{\"title\":\"2.0.0\",\"info\":\"WP_FW\"," +
			"\"properties\":{\"Id\":{\"init\":1193046,\"value\":637631},\"Add\":{\"init\":1194717,\"value\":1194717},\"Chan\":{\"init\":4,\"value\":4},\"Class\":{\"minimum\":249,\"maximum\":255,\"init\":249,\"value\":249}," +
			"\"EN\":{\"init\":0,\"value\":0},\"Role\":{\"items\":[\"ANCHOR\",\"TAG NRLS\",\"TAG AS\",\"AUTOROLE\"],\"init\":\"AUTOROLE\",\"value\":\"AUTOROLE\"},\"Pmin\":{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":300}," +
			$"\"Pmax\":{{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":300}},\"Format\":{{\"items\":[\"NA\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"AI\",\"Digi IN\",\"Digi OUT\",\"AT\"],\"init\":\"NA\",\"value\":\"NA\"}}," +
			$"\"Thres\":{{\"minimum\":32,\"maximum\":8000,\"init\":1000,\"value\":1000}},\"EB\":{{\"items\":[0,1,2],\"init\":0,\"value\":0}},\"Name\":{{\"init\":\"BLE_WP_123456  \",\"value\":\"BLE_WP_09BABF\"}}," +
			$"\"Rec\":{{\"minimum\":1,\"maximum\":10,\"init\":3,\"value\":1}},\"Pwr\":{{\"items\":[-8,-4,0,4],\"init\":0,\"value\":0}}}}}}";

		/// <summary>
		/// The 2.1.0 template adds "FW_RS", a Level choice, and BleFormat together with the iBeacon
		/// UUID, Major and Minor fields. It also replaces the Role choices and extends the Format
		/// choices with "T Probe", "PIR" and "Touch".
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V210 = "{\"title\":\"2.1.0\",\"info\":\"WP_FW\",\"FW_RS\":\"es\"," +
			"\"properties\":{\"Id\":{\"init\":1193046,\"value\":4583586},\"Add\":{\"init\":2165469,\"value\":7156763},\"Chan\":{\"init\":2,\"value\":4},\"Class\":{\"minimum\":249,\"maximum\":255,\"init\":249,\"value\":249}," +
			"\"EN\":{\"init\":0,\"value\":0},\"Role\":{\"items\":[\"Anchor\",\"Mobile\",\"Mobile +\",\"Mobile HC\",\"Sensor\"],\"init\":\"Anchor\",\"value\":\"Anchor\"},\"Pmin\":{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}," +
			$"\"Pmax\":{{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":300}},\"Format\":{{\"items\":[\"No Sensor\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"AI\",\"Digi IN\",\"Digi OUT\",\"AT\",\"T Probe\",\"PIR\",\"Touch\"],\"init\":\"No Sensor\",\"value\":\"No Sensor\"}}," +
			$"\"Thres\":{{\"minimum\":32,\"maximum\":8000,\"init\":800,\"value\":800}},\"Level\":{{\"items\":[0,1,2,3],\"init\":0,\"value\":3}},\"EB\":{{\"items\":[0,1,2],\"init\":0,\"value\":0}}," +
			$"\"BleFormat\":{{\"items\":[\"Id\",\"iBeacon\"],\"init\":\"Id\",\"value\":\"Id\"}},\"Name\":{{\"init\":\"BLE_WP_12345678\",\"value\":\"BLE_WP_12345678\"}},\"UUID\":{{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"}}," +
			$"\"Major\":{{\"init\":\"020B\",\"value\":\"020B\"}},\"Minor\":{{\"init\":\"010A\",\"value\":\"010A\"}},\"Rec\":{{\"minimum\":1,\"maximum\":10,\"init\":1,\"value\":3}},\"Pwr\":{{\"items\":[-8,-4,0,4],\"init\":0,\"value\":0}}}}}}";

		/// <summary>
		/// The 2.1.1 template differs from 2.1.0 only in its title and in Pmax's value, which is
		/// 3600 instead of 300.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V211 = "{\"title\":\"2.1.1\",\"info\":\"WP_FW\",\"FW_RS\":\"es\"," +
			"\"properties\":{\"Id\":{\"init\":1193046,\"value\":4583586},\"Add\":{\"init\":2165469,\"value\":7156763},\"Chan\":{\"init\":2,\"value\":4},\"Class\":{\"minimum\":249,\"maximum\":255,\"init\":249,\"value\":249}," +
			"\"EN\":{\"init\":0,\"value\":0},\"Role\":{\"items\":[\"Anchor\",\"Mobile\",\"Mobile +\",\"Mobile HC\",\"Sensor\"],\"init\":\"Anchor\",\"value\":\"Anchor\"},\"Pmin\":{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}," +
			$"\"Pmax\":{{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}},\"Format\":{{\"items\":[\"No Sensor\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"AI\",\"Digi IN\",\"Digi OUT\",\"AT\",\"T Probe\",\"PIR\",\"Touch\"],\"init\":\"No Sensor\",\"value\":\"No Sensor\"}}," +
			$"\"Thres\":{{\"minimum\":32,\"maximum\":8000,\"init\":800,\"value\":800}},\"Level\":{{\"items\":[0,1,2,3],\"init\":0,\"value\":3}},\"EB\":{{\"items\":[0,1,2],\"init\":0,\"value\":0}}," +
			$"\"BleFormat\":{{\"items\":[\"Id\",\"iBeacon\"],\"init\":\"Id\",\"value\":\"Id\"}},\"Name\":{{\"init\":\"BLE_WP_12345678\",\"value\":\"BLE_WP_12345678\"}},\"UUID\":{{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"}}," +
			$"\"Major\":{{\"init\":\"020B\",\"value\":\"020B\"}},\"Minor\":{{\"init\":\"010A\",\"value\":\"010A\"}},\"Rec\":{{\"minimum\":1,\"maximum\":10,\"init\":1,\"value\":3}},\"Pwr\":{{\"items\":[-8,-4,0,4],\"init\":0,\"value\":0}}}}}}";

		/// <summary>
		/// The 2.1.2 template is the same as 2.1.1 apart from the title.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V212 = "{\"title\":\"2.1.2\",\"info\":\"WP_FW\",\"FW_RS\":\"es\"," +
			"\"properties\":{\"Id\":{\"init\":1193046,\"value\":4583586},\"Add\":{\"init\":2165469,\"value\":7156763},\"Chan\":{\"init\":2,\"value\":4},\"Class\":{\"minimum\":249,\"maximum\":255,\"init\":249,\"value\":249}," +
			"\"EN\":{\"init\":0,\"value\":0},\"Role\":{\"items\":[\"Anchor\",\"Mobile\",\"Mobile +\",\"Mobile HC\",\"Sensor\"],\"init\":\"Anchor\",\"value\":\"Anchor\"},\"Pmin\":{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}," +
			$"\"Pmax\":{{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}},\"Format\":{{\"items\":[\"No Sensor\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"AI\",\"Digi IN\",\"Digi OUT\",\"AT\",\"T Probe\",\"PIR\",\"Touch\"],\"init\":\"No Sensor\",\"value\":\"No Sensor\"}}," +
			$"\"Thres\":{{\"minimum\":32,\"maximum\":8000,\"init\":800,\"value\":800}},\"Level\":{{\"items\":[0,1,2,3],\"init\":0,\"value\":3}},\"EB\":{{\"items\":[0,1,2],\"init\":0,\"value\":0}}," +
			$"\"BleFormat\":{{\"items\":[\"Id\",\"iBeacon\"],\"init\":\"Id\",\"value\":\"Id\"}},\"Name\":{{\"init\":\"BLE_WP_12345678\",\"value\":\"BLE_WP_12345678\"}},\"UUID\":{{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"}}," +
			$"\"Major\":{{\"init\":\"020B\",\"value\":\"020B\"}},\"Minor\":{{\"init\":\"010A\",\"value\":\"010A\"}},\"Rec\":{{\"minimum\":1,\"maximum\":10,\"init\":1,\"value\":3}},\"Pwr\":{{\"items\":[-8,-4,0,4],\"init\":0,\"value\":0}}}}}}";
		/// <summary>
		/// The 2.2.0 template changes FW_RS, the Id and Add values, and the Role list, which grows
		/// to seven entries ending in three sensor roles. Level's init becomes 3, and Pmax's value
		/// is back to 300.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V220 = "{\"title\":\"2.2.0\",\"info\":\"WP_FW\",\"FW_RS\":\"rc1\"," +
			"\"properties\":{\"Id\":{\"init\":1193046,\"value\":11392821},\"Add\":{\"init\":2231005,\"value\":7156763},\"Chan\":{\"init\":4,\"value\":4},\"Class\":{\"minimum\":249,\"maximum\":255,\"init\":249,\"value\":249}," +
			"\"EN\":{\"init\":0,\"value\":0},\"Role\":{\"items\":[\"Anchor\",\"Mobile\",\"Mobile +\",\"Mobile AS\",\"Sensor AR\",\"Sensor R\",\"Sensor NR\"],\"init\":\"Anchor\",\"value\":\"Anchor\"},\"Pmin\":{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}," +
			$"\"Pmax\":{{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":300}},\"Format\":{{\"items\":[\"No Sensor\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"AI\",\"Digi IN\",\"Digi OUT\",\"AT\",\"T Probe\",\"PIR\",\"Touch\"],\"init\":\"No Sensor\",\"value\":\"No Sensor\"}}," +
			$"\"Thres\":{{\"minimum\":32,\"maximum\":8000,\"init\":800,\"value\":800}},\"Level\":{{\"items\":[0,1,2,3],\"init\":3,\"value\":3}},\"EB\":{{\"items\":[0,1,2],\"init\":0,\"value\":0}}," +
			$"\"BleFormat\":{{\"items\":[\"Id\",\"iBeacon\"],\"init\":\"Id\",\"value\":\"Id\"}},\"Name\":{{\"init\":\"BLE_WP_12345678\",\"value\":\"BLE_WP_12345678\"}},\"UUID\":{{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"}}," +
			$"\"Major\":{{\"init\":\"020B\",\"value\":\"020B\"}},\"Minor\":{{\"init\":\"010A\",\"value\":\"010A\"}},\"Rec\":{{\"minimum\":1,\"maximum\":10,\"init\":1,\"value\":3}},\"Pwr\":{{\"items\":[-8,-4,0,4],\"init\":0,\"value\":0}}}}}}";
		/// <summary>
		/// The 2.2.1 template is the same as 2.2.0 apart from the title.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V221 = "{\"title\":\"2.2.1\",\"info\":\"WP_FW\",\"FW_RS\":\"rc1\"," +
			"\"properties\":{\"Id\":{\"init\":1193046,\"value\":11392821},\"Add\":{\"init\":2231005,\"value\":7156763},\"Chan\":{\"init\":4,\"value\":4},\"Class\":{\"minimum\":249,\"maximum\":255,\"init\":249,\"value\":249}," +
			"\"EN\":{\"init\":0,\"value\":0},\"Role\":{\"items\":[\"Anchor\",\"Mobile\",\"Mobile +\",\"Mobile AS\",\"Sensor AR\",\"Sensor R\",\"Sensor NR\"],\"init\":\"Anchor\",\"value\":\"Anchor\"},\"Pmin\":{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}," +
			$"\"Pmax\":{{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":300}},\"Format\":{{\"items\":[\"No Sensor\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"AI\",\"Digi IN\",\"Digi OUT\",\"AT\",\"T Probe\",\"PIR\",\"Touch\"],\"init\":\"No Sensor\",\"value\":\"No Sensor\"}}," +
			$"\"Thres\":{{\"minimum\":32,\"maximum\":8000,\"init\":800,\"value\":800}},\"Level\":{{\"items\":[0,1,2,3],\"init\":3,\"value\":3}},\"EB\":{{\"items\":[0,1,2],\"init\":0,\"value\":0}}," +
			$"\"BleFormat\":{{\"items\":[\"Id\",\"iBeacon\"],\"init\":\"Id\",\"value\":\"Id\"}},\"Name\":{{\"init\":\"BLE_WP_12345678\",\"value\":\"BLE_WP_12345678\"}},\"UUID\":{{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"}}," +
			$"\"Major\":{{\"init\":\"020B\",\"value\":\"020B\"}},\"Minor\":{{\"init\":\"010A\",\"value\":\"010A\"}},\"Rec\":{{\"minimum\":1,\"maximum\":10,\"init\":1,\"value\":3}},\"Pwr\":{{\"items\":[-8,-4,0,4],\"init\":0,\"value\":0}}}}}}";

		/// <summary>
		/// The 2.2.2 template is the same as 2.2.1 except for the title and Pmax's value of 3600.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V222 = "{\"title\":\"2.2.2\",\"info\":\"WP_FW\",\"FW_RS\":\"rc1\"," +
			"\"properties\":{\"Id\":{\"init\":1193046,\"value\":11392821},\"Add\":{\"init\":2231005,\"value\":7156763},\"Chan\":{\"init\":4,\"value\":4},\"Class\":{\"minimum\":249,\"maximum\":255,\"init\":249,\"value\":249}," +
			"\"EN\":{\"init\":0,\"value\":0},\"Role\":{\"items\":[\"Anchor\",\"Mobile\",\"Mobile +\",\"Mobile AS\",\"Sensor AR\",\"Sensor R\",\"Sensor NR\"],\"init\":\"Anchor\",\"value\":\"Anchor\"},\"Pmin\":{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}," +
			$"\"Pmax\":{{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}},\"Format\":{{\"items\":[\"No Sensor\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"AI\",\"Digi IN\",\"Digi OUT\",\"AT\",\"T Probe\",\"PIR\",\"Touch\"],\"init\":\"No Sensor\",\"value\":\"No Sensor\"}}," +
			$"\"Thres\":{{\"minimum\":32,\"maximum\":8000,\"init\":800,\"value\":800}},\"Level\":{{\"items\":[0,1,2,3],\"init\":3,\"value\":3}},\"EB\":{{\"items\":[0,1,2],\"init\":0,\"value\":0}}," +
			$"\"BleFormat\":{{\"items\":[\"Id\",\"iBeacon\"],\"init\":\"Id\",\"value\":\"Id\"}},\"Name\":{{\"init\":\"BLE_WP_12345678\",\"value\":\"BLE_WP_12345678\"}},\"UUID\":{{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"}}," +
			$"\"Major\":{{\"init\":\"020B\",\"value\":\"020B\"}},\"Minor\":{{\"init\":\"010A\",\"value\":\"010A\"}},\"Rec\":{{\"minimum\":1,\"maximum\":10,\"init\":1,\"value\":3}},\"Pwr\":{{\"items\":[-8,-4,0,4],\"init\":0,\"value\":0}}}}}}";
		/// <summary>
		/// The 2.2.4 template is the same as 2.2.2 apart from the title.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V224 = "{\"title\":\"2.2.4\",\"info\":\"WP_FW\",\"FW_RS\":\"rc1\"," +
			"\"properties\":{\"Id\":{\"init\":1193046,\"value\":11392821},\"Add\":{\"init\":2231005,\"value\":7156763},\"Chan\":{\"init\":4,\"value\":4},\"Class\":{\"minimum\":249,\"maximum\":255,\"init\":249,\"value\":249}," +
			"\"EN\":{\"init\":0,\"value\":0},\"Role\":{\"items\":[\"Anchor\",\"Mobile\",\"Mobile +\",\"Mobile AS\",\"Sensor AR\",\"Sensor R\",\"Sensor NR\"],\"init\":\"Anchor\",\"value\":\"Anchor\"},\"Pmin\":{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}," +
			$"\"Pmax\":{{\"minimum\":1,\"maximum\":64800,\"init\":300,\"value\":3600}},\"Format\":{{\"items\":[\"No Sensor\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"AI\",\"Digi IN\",\"Digi OUT\",\"AT\",\"T Probe\",\"PIR\",\"Touch\"],\"init\":\"No Sensor\",\"value\":\"No Sensor\"}}," +
			$"\"Thres\":{{\"minimum\":32,\"maximum\":8000,\"init\":800,\"value\":800}},\"Level\":{{\"items\":[0,1,2,3],\"init\":3,\"value\":3}},\"EB\":{{\"items\":[0,1,2],\"init\":0,\"value\":0}}," +
			$"\"BleFormat\":{{\"items\":[\"Id\",\"iBeacon\"],\"init\":\"Id\",\"value\":\"Id\"}},\"Name\":{{\"init\":\"BLE_WP_12345678\",\"value\":\"BLE_WP_12345678\"}},\"UUID\":{{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"}}," +
			$"\"Major\":{{\"init\":\"020B\",\"value\":\"020B\"}},\"Minor\":{{\"init\":\"010A\",\"value\":\"010A\"}},\"Rec\":{{\"minimum\":1,\"maximum\":10,\"init\":1,\"value\":3}},\"Pwr\":{{\"items\":[-8,-4,0,4],\"init\":0,\"value\":0}}}}}}";

		/// <summary>
		/// The 3.x templates have no "title" key; the version sits in "version_firm" instead.
		/// Properties use long snake_case names, each holding only a "value" plus optional
		/// "minimum"/"maximum"/"items". Periods are in milliseconds, for example
		/// tx_emit_period_1_ms bounded 8000 to 86400000 with value 3600000. Because these templates
		/// contain "value", isDoubleRecords returns false for them.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V300 = "{\"version_firm\":{\"value\":\"3.0.0\"},\"info_app\":{\"value\":\"22010400\"},\"version_telvovo\":{\"value\":1}," +
			$"\"properties\":{{\"name\":{{\"value\":\"BLE_WP_12345678\"}},\"indentifiant_wp\":{{\"value\":1193046}},\"network_address\":{{\"value\":7156763}},\"network_channel\":{{\"value\":4}},\"network_class\":{{\"minimum\":249,\"maximum\":255,\"value\":249}}," +
			$"\"ibeacon_uuid\":{{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}},\"ibeacon_major\":{{\"value\":\"020B\"}},\"ibeacon_minor\":{{\"value\":\"010A\"}},\"eddystone_nid\":{{\"value\":\"0102030405060708090A\"}},\"eddystone_bid\":{{\"value\":\"010203040A0B\"}}," +
			$"\"enable\":{{\"value\":1}},\"main_tx_power\":{{\"items\":[-8,-4,0,4],\"value\":0}},\"tag_wp_role\":{{\"items\":[0,1,2,3,4,5,6,7],\"value\":0}},\"tx_emit_period_1_ms\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":3600000}},\"tx_emit_period_2_ms\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":3600000}}," +
			$"\"emul_ble_frame_type\":{{\"items\":[0,1,2],\"value\":0}},\"emulated_ble_enable\":{{\"items\":[0,1,2],\"value\":0}},\"emulated_ble_period\":{{\"minimum\":1000,\"maximum\":10000,\"value\":3000}},\"wp_battvoltage_period\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":300000}}," +
			$"\"sensor_format\":{{\"items\":[1],\"value\":1}},\"sensor_threshold_01\":{{\"minimum\":-8000,\"maximum\":8000,\"value\":800}},\"acc_latency\":{{\"items\":[0,1],\"value\":0}},\"pir_sensivity_level\":{{\"items\":[0,1,2,3],\"value\":3}}}}}}";

		/// <summary>
		/// The 3.0.1 template is the same as 3.0.0 apart from version_firm.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V301 = "{\"version_firm\":{\"value\":\"3.0.1\"},\"info_app\":{\"value\":\"22010400\"},\"version_telvovo\":{\"value\":1}," +
			$"\"properties\":{{\"name\":{{\"value\":\"BLE_WP_12345678\"}},\"indentifiant_wp\":{{\"value\":1193046}},\"network_address\":{{\"value\":7156763}},\"network_channel\":{{\"value\":4}},\"network_class\":{{\"minimum\":249,\"maximum\":255,\"value\":249}}," +
			$"\"ibeacon_uuid\":{{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}},\"ibeacon_major\":{{\"value\":\"020B\"}},\"ibeacon_minor\":{{\"value\":\"010A\"}},\"eddystone_nid\":{{\"value\":\"0102030405060708090A\"}},\"eddystone_bid\":{{\"value\":\"010203040A0B\"}}," +
			$"\"enable\":{{\"value\":1}},\"main_tx_power\":{{\"items\":[-8,-4,0,4],\"value\":0}},\"tag_wp_role\":{{\"items\":[0,1,2,3,4,5,6,7],\"value\":0}},\"tx_emit_period_1_ms\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":3600000}},\"tx_emit_period_2_ms\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":3600000}}," +
			$"\"emul_ble_frame_type\":{{\"items\":[0,1,2],\"value\":0}},\"emulated_ble_enable\":{{\"items\":[0,1,2],\"value\":0}},\"emulated_ble_period\":{{\"minimum\":1000,\"maximum\":10000,\"value\":3000}},\"wp_battvoltage_period\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":300000}}," +
			$"\"sensor_format\":{{\"items\":[1],\"value\":1}},\"sensor_threshold_01\":{{\"minimum\":-8000,\"maximum\":8000,\"value\":800}},\"acc_latency\":{{\"items\":[0,1],\"value\":0}},\"pir_sensivity_level\":{{\"items\":[0,1,2,3],\"value\":3}}}}}}";

		/// <summary>
		/// The 3.0.2 template is the same as 3.0.1 apart from version_firm.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V302 = "{\"version_firm\":{\"value\":\"3.0.2\"},\"info_app\":{\"value\":\"22010400\"},\"version_telvovo\":{\"value\":1}," +
			$"\"properties\":{{\"name\":{{\"value\":\"BLE_WP_12345678\"}},\"indentifiant_wp\":{{\"value\":1193046}},\"network_address\":{{\"value\":7156763}},\"network_channel\":{{\"value\":4}},\"network_class\":{{\"minimum\":249,\"maximum\":255,\"value\":249}}," +
			$"\"ibeacon_uuid\":{{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}},\"ibeacon_major\":{{\"value\":\"020B\"}},\"ibeacon_minor\":{{\"value\":\"010A\"}},\"eddystone_nid\":{{\"value\":\"0102030405060708090A\"}},\"eddystone_bid\":{{\"value\":\"010203040A0B\"}}," +
			$"\"enable\":{{\"value\":1}},\"main_tx_power\":{{\"items\":[-8,-4,0,4],\"value\":0}},\"tag_wp_role\":{{\"items\":[0,1,2,3,4,5,6,7],\"value\":0}},\"tx_emit_period_1_ms\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":3600000}},\"tx_emit_period_2_ms\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":3600000}}," +
			$"\"emul_ble_frame_type\":{{\"items\":[0,1,2],\"value\":0}},\"emulated_ble_enable\":{{\"items\":[0,1,2],\"value\":0}},\"emulated_ble_period\":{{\"minimum\":1000,\"maximum\":10000,\"value\":3000}},\"wp_battvoltage_period\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":300000}}," +
			$"\"sensor_format\":{{\"items\":[1],\"value\":1}},\"sensor_threshold_01\":{{\"minimum\":-8000,\"maximum\":8000,\"value\":800}},\"acc_latency\":{{\"items\":[0,1],\"value\":0}},\"pir_sensivity_level\":{{\"items\":[0,1,2,3],\"value\":3}}}}}}";

		/// <summary>
		/// The 3.1.0 template differs from 3.0.2 in version_firm and info_app.
		/// </summary>
		private const string STR_JSON_DEFAUTL_VALUES_V310 = "{\"version_firm\":{\"value\":\"3.1.0\"},\"info_app\":{\"value\":\"23050402\"},\"version_telvovo\":{\"value\":1}," +
			$"\"properties\":{{\"name\":{{\"value\":\"BLE_WP_12345678\"}},\"indentifiant_wp\":{{\"value\":1193046}},\"network_address\":{{\"value\":7156763}},\"network_channel\":{{\"value\":4}},\"network_class\":{{\"minimum\":249,\"maximum\":255,\"value\":249}}," +
			$"\"ibeacon_uuid\":{{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}},\"ibeacon_major\":{{\"value\":\"020B\"}},\"ibeacon_minor\":{{\"value\":\"010A\"}},\"eddystone_nid\":{{\"value\":\"0102030405060708090A\"}},\"eddystone_bid\":{{\"value\":\"010203040A0B\"}}," +
			$"\"enable\":{{\"value\":1}},\"main_tx_power\":{{\"items\":[-8,-4,0,4],\"value\":0}},\"tag_wp_role\":{{\"items\":[0,1,2,3,4,5,6,7],\"value\":0}},\"tx_emit_period_1_ms\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":3600000}},\"tx_emit_period_2_ms\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":3600000}}," +
			$"\"emul_ble_frame_type\":{{\"items\":[0,1,2],\"value\":0}},\"emulated_ble_enable\":{{\"items\":[0,1,2],\"value\":0}},\"emulated_ble_period\":{{\"minimum\":1000,\"maximum\":10000,\"value\":3000}},\"wp_battvoltage_period\":{{\"minimum\":8000,\"maximum\":86400000,\"value\":300000}}," +
			$"\"sensor_format\":{{\"items\":[1],\"value\":1}},\"sensor_threshold_01\":{{\"minimum\":-8000,\"maximum\":8000,\"value\":800}},\"acc_latency\":{{\"items\":[0,1],\"value\":0}},\"pir_sensivity_level\":{{\"items\":[0,1,2,3],\"value\":3}}}}}}";

		/// <summary>
		/// Property field names of the 1.1.0-and-later layout. isDoubleRecords treats any document
		/// containing one of them as that layout. Because the test is a substring match, it also
		/// hits longer words; a text holding "values" counts as containing "value".
		/// </summary>
		public static readonly string KEY_V110_VALUE = "value";
		public static readonly string KEY_V110_ITEMS = "items";
		public static readonly string KEY_V110_MAX = "maximum";
		public static readonly string KEY_V110_MIN = "minimum";

		/// <summary>
		/// Full keys for the 0.0.4 to 1.0.3 variants. The template getters compare them with
		/// Equals. The 0.0.5 and 0.0.6 sensor keys are listed by getVersionsNames, but neither
		/// getDefaultJson method has a branch for them, so those calls return the 1.0.3 fallback.
		/// </summary>
		public static readonly string KEY_VERSION_0_0_4_ID = "v0.0.4ID sWLE";
		public static readonly string KEY_VERSION_0_0_4_SENSORS = "v0.0.4S sWLE";
		public static readonly string KEY_VERSION_0_0_5_ID = "v0.0.5ID sWLE";
		public static readonly string KEY_VERSION_0_0_5_SENSORS = "v0.0.5S sWLE";
		public static readonly string KEY_VERSION_0_0_6_ID = "v0.0.6ID sWLE";
		public static readonly string KEY_VERSION_0_0_6_SENSORS = "v0.0.6S sWLE";
		public static readonly string KEY_VERSION_1_0_0_ID = "v1.0.0sWELA";
		public static readonly string KEY_VERSION_1_0_1_ID = "v1.0.1sWELA";
		public static readonly string KEY_VERSION_1_0_2_ID = "v1.0.2sWELA";
		public static readonly string KEY_VERSION_1_0_3_ID = "v1.0.3sWELA";
		/// <summary>
		/// Keys from 1.1.0 on are bare numbers, which is also the exact "title" text in the 1.1.0
		/// to 2.2.4 templates. getTag therefore compares getFirmwareVersion's result with these
		/// keys directly.
		/// </summary>
		public static readonly string KEY_VERSION_1_1_0 = "1.1.0";
		public static readonly string KEY_VERSION_2_0_0 = "2.0.0";
		public static readonly string KEY_VERSION_2_1_0 = "2.1.0";
		public static readonly string KEY_VERSION_2_1_1 = "2.1.1";
		public static readonly string KEY_VERSION_2_1_2 = "2.1.2";
		public static readonly string KEY_VERSION_2_2_0 = "2.2.0";
		public static readonly string KEY_VERSION_2_2_1 = "2.2.1";
		public static readonly string KEY_VERSION_2_2_2 = "2.2.2";
		public static readonly string KEY_VERSION_2_2_4 = "2.2.4";
		public static readonly string KEY_VERSION_3_0_0 = "3.0.0";
		public static readonly string KEY_VERSION_3_0_1 = "3.0.1";
		public static readonly string KEY_VERSION_3_0_2 = "3.0.2";
		public static readonly string KEY_VERSION_3_1_0 = "3.1.0";
		/// <summary>
		/// Equals the "info" value in the 1.1.0 to 2.2.4 templates. getFirmwareKey returns it, and
		/// isDoubleRecords treats its presence as the newer layout.
		/// </summary>
		public static readonly string KEY_SYNOVIO_INFO = "WP_FW";

		/// <summary>
		/// Returned by getFirmwareVersion when no title can be read. It contains the suffix "sWLE"
		/// but none of the listed prefixes, so every Equals test and every prefix-plus-suffix test
		/// fails and the callers take their else branch.
		/// </summary>
		private const string STR_NO_VERSION = "v0.0.0 sWLE";
		/// <summary>
		/// Property name looked up by getFirmwareVersion. The lookup runs only when this plain
		/// substring occurs somewhere in the text.
		/// </summary>
		private const string KEY_TITLE = "title";

		/// <summary>
		/// Substrings that isWle looks for. The spaced names belong to the 0.0.1/0.0.2 layout, the
		/// _V3 names to 0.0.3 through 0.0.6, and the V100 names to the 1.0.x layout.
		/// </summary>
		protected const string TARGET_KEY_NODE_ROLE = "Node Role";
		protected const string TARGET_KEY_NETWORK_CHANNEL = "Network Channel";
		protected const string TARGET_KEY_NETWORK_ID = "Network ID";
		protected const string TARGET_KEY_NODE_ROLE_V3 = "NodeRole";
		protected const string TARGET_KEY_NETWORK_CHANNEL_V3 = "NetChan";
		protected const string TARGET_KEY_NETWORK_ID_V3 = "NetId";
		protected const string TARGET_KEY_RTLS = "RTLS";
		protected const string TARGET_KEY_V100_BLE_ENABLE = "EB";
		protected const string TARGET_KEY_V100_BLE_NAME = "Name";
		protected const string TARGET_KEY_V100_BLE_REC = "Rec";
		protected const string TARGET_KEY_V100_BLE_POWER = "Pwr";

		#endregion

		#region Constructeur

		/// <summary>
		/// Private, so getInstance is the only place that creates an object of this class.
		/// </summary>
		private TagWleFactory()
		{
		}

		/// <summary>
		/// The single stored instance; it stays null until the first getInstance call.
		/// </summary>
		private static TagWleFactory instance = null;

		/// <summary>
		/// Creates the instance on the first call and returns the stored one on later calls.
		/// </summary>
		public static TagWleFactory getInstance()
		{
			if (instance == null)
			{
				instance = new TagWleFactory();
			}

			return instance;
		}

		#endregion


		#region Methodes

		/// <summary>
		/// Returns KEY_SYNOVIO_INFO for every input; this is the value the 1.1.0 to 2.2.4 templates
		/// carry as "info".
		/// </summary>
		public string getFirmwareKey(string version)
		{
			return KEY_SYNOVIO_INFO;
		}

		/// <summary>
		/// Returns the full 1.0.3 title "v1.0.3sWELA". The parameterless getDefaultJsonConfig and
		/// getDefaultJsonValues also serve the 1.0.3 templates.
		/// </summary>
		public string getLastFirmwareVersion()
		{
			return KEY_VERSION_1_0_3_ID;
		}

		/// <summary>
		/// Reads the "title" value through DrareTo. Null, empty, or JSON without the
		/// substring "title" all yield STR_NO_VERSION, which no branch below matches, so callers
		/// drop to their fallback model. The v3.x templates carry "version_firm" rather than
		/// "title", so this returns STR_NO_VERSION for them too.
		/// </summary>
		public static string getFirmwareVersion(string json)
		{
			// Starts at STR_NO_VERSION, so every path that skips the lookup returns it.
			string version = STR_NO_VERSION;

			// A null json stops here before any method is called on it.
			if (json != null)
			{
				if (!json.Equals(string.Empty))
				{
					// This is a plain substring test, so "title" anywhere in the text, whether as
					// a key or inside a value, lets the lookup run.
					if (json.Contains(KEY_TITLE))
					{
						version = DrareTo.getValueFromKey(KEY_TITLE, json);
					}
				}
			}

			return version;
		}

		/// <summary>
		/// Lists the selectable versions newest first, in three forms: bare numbers for 1.1.0 and
		/// later, short "v" prefixes for 0.0.4 through 1.0.3, and full titles for 0.0.1 through
		/// 0.0.3. A new list is built on each call, so a caller may modify the one it receives.
		/// Each entry must go through getVersionsNames to become a key that the other methods
		/// expect.
		/// </summary>
		public List<string> getVersions()
		{
			// Prefix entries cannot be used as keys directly; for example, "v0.0.5" given straight
			// to getDefaultJsonConfig matches no branch and returns the 1.0.3 schema.
			return new List<string> { KEY_VERSION_3_1_0, KEY_VERSION_3_0_2, KEY_VERSION_3_0_1, KEY_VERSION_3_0_0, KEY_VERSION_2_2_4, KEY_VERSION_2_2_2,
				KEY_VERSION_2_2_1,KEY_VERSION_2_2_0,KEY_VERSION_2_1_2,KEY_VERSION_2_1_1,KEY_VERSION_2_1_0,
				KEY_VERSION_2_0_0, KEY_VERSION_1_1_0, KEY_VERSION_1_0_3_PREFIX, KEY_VERSION_1_0_2_PREFIX, KEY_VERSION_1_0_1_PREFIX, KEY_VERSION_1_0_0_PREFIX, KEY_VERSION_0_0_6_PREFIX,
				KEY_VERSION_0_0_5_PREFIX, KEY_VERSION_0_0_4_PREFIX,
				KEY_VERSION_0_0_3, KEY_VERSION_0_0_2, KEY_VERSION_0_0_1 };
		}

		/// <summary>
		/// Expands one entry of getVersions into full keys. The 0.0.4, 0.0.5 and 0.0.6 prefixes
		/// each yield two keys, identification first and sensors second. The 1.0.x prefixes yield
		/// their sWELA title, and "v1.1.0" and later prefixes yield the bare number. For example,
		/// "v0.0.5" gives ["v0.0.5ID sWLE", "v0.0.5S sWLE"]. A null version throws, since Equals is
		/// called on it.
		/// </summary>
		public List<string> getVersionsNames(string version)
		{
			var versions = new List<string>();

			// Equals, not Contains, so only the exact prefix text expands; "v0.0.4ID sWLE" would
			// fall to the final branch unchanged.
			if (version.Equals(KEY_VERSION_0_0_4_PREFIX))
			{
				versions.Add(KEY_VERSION_0_0_4_ID);
				versions.Add(KEY_VERSION_0_0_4_SENSORS);
			}
			else if (version.Equals(KEY_VERSION_0_0_5_PREFIX))
			{
				versions.Add(KEY_VERSION_0_0_5_ID);
				versions.Add(KEY_VERSION_0_0_5_SENSORS);
			}
			else if (version.Equals(KEY_VERSION_0_0_6_PREFIX))
			{
				versions.Add(KEY_VERSION_0_0_6_ID);
				versions.Add(KEY_VERSION_0_0_6_SENSORS);
			}
			else if (version.Equals(KEY_VERSION_1_0_0_PREFIX))
			{
				versions.Add(KEY_VERSION_1_0_0_ID);
			}
			else if (version.Equals(KEY_VERSION_1_0_1_PREFIX))
			{
				versions.Add(KEY_VERSION_1_0_1_ID);
			}
			else if (version.Equals(KEY_VERSION_1_0_2_PREFIX))
			{
				versions.Add(KEY_VERSION_1_0_2_ID);
			}
			else if (version.Equals(KEY_VERSION_1_0_3_PREFIX))
			{
				versions.Add(KEY_VERSION_1_0_3_ID);
			}
			else if (version.Equals(KEY_VERSION_1_1_0_PREFIX))
			{
				versions.Add(KEY_VERSION_1_1_0);
			}
			else if (version.Equals(KEY_VERSION_2_0_0_PREFIX))
			{
				versions.Add(KEY_VERSION_2_0_0);
			}
			else if (version.Equals(KEY_VERSION_2_1_0_PREFIX))
			{
				versions.Add(KEY_VERSION_2_1_0);
			}
			else if (version.Equals(KEY_VERSION_2_1_1_PREFIX))
			{
				versions.Add(KEY_VERSION_2_1_1);
			}
			else if (version.Equals(KEY_VERSION_2_1_2_PREFIX))
			{
				versions.Add(KEY_VERSION_2_1_2);
			}
			else if (version.Equals(KEY_VERSION_2_2_0_PREFIX))
			{
				versions.Add(KEY_VERSION_2_2_0);
			}
			else if (version.Equals(KEY_VERSION_2_2_1_PREFIX))
			{
				versions.Add(KEY_VERSION_2_2_1);
			}
			else if (version.Equals(KEY_VERSION_2_2_2_PREFIX))
			{
				versions.Add(KEY_VERSION_2_2_2);
			}
			else if (version.Equals(KEY_VERSION_2_2_4_PREFIX))
			{
				versions.Add(KEY_VERSION_2_2_4);
			}
			else if (version.Equals(KEY_VERSION_3_0_0_PREFIX))
			{
				versions.Add(KEY_VERSION_3_0_0);
			}
			else if (version.Equals(KEY_VERSION_3_0_1_PREFIX))
			{
				versions.Add(KEY_VERSION_3_0_1);
			}
			else if (version.Equals(KEY_VERSION_3_0_2_PREFIX))
			{
				versions.Add(KEY_VERSION_3_0_2);
			}
			else if (version.Equals(KEY_VERSION_3_1_0_PREFIX))
			{
				versions.Add(KEY_VERSION_3_1_0);
			}
			else
			{
				// Pass-through branch for bare numbers and full 0.0.x titles, the forms
				// getVersions already returns. For example, "2.1.0" gives ["2.1.0"], the same
				// result the "v2.1.0" branch produces.
				versions.Add(version);
			}


			return versions;
		}

		/// <summary>
		/// The parameterless default is the 1.0.3 schema.
		/// </summary>
		public string getDefaultJsonConfig()
		{
			return STR_JSON_DEFAUTL_CONFIG_V103_ID;
		}

		/// <summary>
		/// The parameterless default is the 1.0.3 values document, which pairs with the schema
		/// above.
		/// </summary>
		public string getDefaultJsonValues()
		{
			return STR_JSON_DEFAUTL_VALUES_V103_ID;
		}

		/// <summary>
		/// Returns the template for a full key. For 1.1.0 and later keys the result is the combined
		/// init/value document from a VALUES constant. For 1.0.x and 0.0.x keys it is the schema
		/// alone, and the values come from getDefaultJsonValues. Keys are compared with Equals and
		/// are all distinct, so branch order does not change the result. A null key throws.
		/// </summary>
		public string getDefaultJsonConfig(string key)
		{
			// For the 3.x keys the result uses the version_firm layout, which getFirmwareVersion
			// cannot read a title from.
			if (key.Equals(KEY_VERSION_3_1_0))
			{
				return STR_JSON_DEFAUTL_VALUES_V310;
			}
			else if (key.Equals(KEY_VERSION_3_0_2))
			{
				return STR_JSON_DEFAUTL_VALUES_V302;
			}
			else if (key.Equals(KEY_VERSION_3_0_1))
			{
				return STR_JSON_DEFAUTL_VALUES_V301;
			}
			else if (key.Equals(KEY_VERSION_3_0_0))
			{
				return STR_JSON_DEFAUTL_VALUES_V300;
			}
			else if (key.Equals(KEY_VERSION_2_2_4))
			{
				return STR_JSON_DEFAUTL_VALUES_V224;
			}
			else if (key.Equals(KEY_VERSION_2_2_2))
			{
				return STR_JSON_DEFAUTL_VALUES_V222;
			}
			else if (key.Equals(KEY_VERSION_2_2_1))
			{
				return STR_JSON_DEFAUTL_VALUES_V221;
			}
			else if (key.Equals(KEY_VERSION_2_2_0))
			{
				return STR_JSON_DEFAUTL_VALUES_V220;
			}
			else if (key.Equals(KEY_VERSION_2_1_2))
			{
				return STR_JSON_DEFAUTL_VALUES_V212;
			}
			else if (key.Equals(KEY_VERSION_2_1_1))
			{
				return STR_JSON_DEFAUTL_VALUES_V211;
			}
			else if (key.Equals(KEY_VERSION_2_1_0))
			{
				return STR_JSON_DEFAUTL_VALUES_V210;
			}
			else if (key.Equals(KEY_VERSION_2_0_0))
			{
				return STR_JSON_DEFAUTL_VALUES_V200;
			}
			else if (key.Equals(KEY_VERSION_1_1_0))
			{
				return STR_JSON_DEFAUTL_VALUES_V110;
			}
			else if (key.Equals(KEY_VERSION_1_0_3_ID))
			{
				return STR_JSON_DEFAUTL_CONFIG_V103_ID;
			}
			else if (key.Equals(KEY_VERSION_1_0_2_ID))
			{
				return STR_JSON_DEFAUTL_CONFIG_V102_ID;
			}
			else if (key.Equals(KEY_VERSION_1_0_1_ID))
			{
				return STR_JSON_DEFAUTL_CONFIG_V101_ID;
			}
			else if (key.Equals(KEY_VERSION_1_0_0_ID))
			{
				return STR_JSON_DEFAUTL_CONFIG_V100_ID;
			}
			else if (key.Equals(KEY_VERSION_0_0_6_ID))
			{
				return STR_JSON_DEFAUTL_CONFIG_V006_ID;
			}
			else if (key.Equals(KEY_VERSION_0_0_5_ID))
			{
				return STR_JSON_DEFAUTL_CONFIG_V005_ID;
			}
			else if (key.Equals(KEY_VERSION_0_0_4_ID))
			{
				return STR_JSON_DEFAUTL_CONFIG_V004_ID;
			}
			else if (key.Equals(KEY_VERSION_0_0_4_SENSORS))
			{
				return STR_JSON_DEFAUTL_CONFIG_V004_SENSORS;
			}
			else if (key.Equals(KEY_VERSION_0_0_3))
			{
				return STR_JSON_DEFAUTL_CONFIG_V003;
			}
			else if (key.Equals(KEY_VERSION_0_0_2))
			{
				return STR_JSON_DEFAUTL_CONFIG_V002;
			}
			else if (key.Equals(KEY_VERSION_0_0_1))
			{
				return STR_JSON_DEFAUTL_CONFIG_V001;
			}

			// Reached by any key without a branch, for example "v0.0.0 sWLE" or "v0.0.5S sWLE",
			// and returns the 1.0.3 schema.
			return getDefaultJsonConfig();
		}

		/// <summary>
		/// Returns the values document for a key. The 1.1.0 to 2.2.4 keys give an empty string,
		/// while getDefaultJsonConfig's template for each of them already holds a "value" beside
		/// each "init". The 1.0.1 to 1.0.3 and 0.0.x branches return literal strings whose content
		/// equals the matching values constants. A null key throws.
		/// </summary>
		public string getDefaultJsonValues(string key)
		{
			if (key.Equals(KEY_VERSION_2_2_4))
			{
				return string.Empty;
			}
			else if (key.Equals(KEY_VERSION_2_2_2))
			{
				return string.Empty;
			}
			else if (key.Equals(KEY_VERSION_2_2_1))
			{
				return string.Empty;
			}
			else if (key.Equals(KEY_VERSION_2_2_0))
			{
				return string.Empty;
			}
			else if (key.Equals(KEY_VERSION_2_1_2))
			{
				return string.Empty;
			}
			else if (key.Equals(KEY_VERSION_2_1_1))
			{
				return string.Empty;
			}
			else if (key.Equals(KEY_VERSION_2_1_0))
			{
				return string.Empty;
			}
			else if (key.Equals(KEY_VERSION_2_0_0))
			{
				return string.Empty;
			}
			else if (key.Equals(KEY_VERSION_1_1_0))
			{
				return string.Empty;
			}
			else if (key.Equals(KEY_VERSION_1_0_3_ID))
			{
				return "{\"Id\":\"430D8A\",\"EN\":false,\"Format\":\"ID\",\"ENRTLS\":false,\"Class\":\"FA\"," +
						"\"Role\":\"02\",\"Mode\":2,\"Chan\":\"04\",\"Add\":\"123ADD\",\"Pmin\":300,\"Pmax\":300,\"Thres\":\"0050\"," +
						"\"EB\":0,\"Name\":\"BLUETAGID ELAWP\",\"Rec\":1,\"Pwr\":0}";
			}
			else if (key.Equals(KEY_VERSION_1_0_2_ID))
			{
				return "{\"Id\":\"430D8A\",\"EN\":false,\"Format\":\"ID\",\"ENRTLS\":false,\"Class\":\"FA\",\"Role\":\"02\",\"Mode\":2,\"Chan\":\"04\",\"Add\":\"123ADD\",\"Pmin\":300,\"Pmax\":300,\"Thres\":\"0050\",\"EB\":0,\"Name\":\"BLUETAGID ELAWP\",\"Rec\":1,\"Pwr\":0}";
			}
			else if (key.Equals(KEY_VERSION_1_0_1_ID))
			{
				return "{\"Id\":\"430D8A\",\"EN\":false,\"Format\":\"ID\",\"ENRTLS\":false,\"Class\":\"FA\",\"Role\":\"02\",\"Mode\":2,\"Chan\":\"04\",\"Add\":\"123ADD\",\"Pmin\":300,\"Pmax\":300,\"Thres\":\"0050\",\"EB\":0,\"Name\":\"BLUETAGID ELAWP\",\"Rec\":1,\"Pwr\":0}";
			}
			else if (key.Equals(KEY_VERSION_1_0_0_ID))
			{
				// The 1.0.0 branch and the 0.0.4 sensor branch are the only ones here that return
				// the named constant instead of a literal.
				return STR_JSON_DEFAUTL_VALUES_V100_ID;
			}
			else if (key.Equals(KEY_VERSION_0_0_6_ID))
			{
				return "{\"Name\":\"44B152\",\"EN\":true,\"RTLS\":true,\"NodeRole\":\"01\",\"NodeRoleFlag\":\"00\",\"NetChan\":\"11\",\"NetId\":\"00ABCD\"," +
					   "\"Mode\":4,\"Period\":300,\"BLEadv\":false,\"BLEname\":\"BLUE TAG ID WPE\",\"Power\":0,\"AdvRec\":1000}";
			}
			else if (key.Equals(KEY_VERSION_0_0_5_ID))
			{
				return "{\"Name\":\"44B152\",\"EN\":true,\"RTLS\":true,\"NodeRole\":\"01\",\"NodeRoleFlag\":\"00\",\"NetChan\":\"11\",\"NetId\":\"00ABCD\"," +
					   "\"Mode\":4,\"Period\":300,\"BLEadv\":false,\"BLEname\":\"BLUE TAG ID WPE\",\"Power\":0,\"AdvRec\":1000}";
			}
			else if (key.Equals(KEY_VERSION_0_0_4_ID))
			{
				return "{\"Name\":\"B699ED\",\"EN\":true,\"NodeRole\":\"41\",\"NetChan\":\"11\",\"NetId\":\"00ABCD\"," +
					   "\"RTLS\":true,\"Period\":300,\"LSEN\":true,\"LongSleepTime\":5,\"BLEadv\":false,\"BLEname\":\"BLUE TAG ID WPE\",\"Power\":0,\"AdvRec\":1000}";
			}
			else if (key.Equals(KEY_VERSION_0_0_4_SENSORS))
			{
				return STR_JSON_DEFAUTL_VALUES_V004_SENSORS;
			}
			else if (key.Equals(KEY_VERSION_0_0_3))
			{
				return "{\"Name\":\"B699ED\",\"EN\":true,\"NodeRole\":\"41\",\"NetChan\":\"11\",\"NetId\":\"00ABCD\"," +
					   "\"RTLS\":true,\"Period\":300,\"LSEN\":true,\"LongSleepTime\":5,\"BLEadv\":false,\"BLEname\":\"BLUE TAG ID WPE\",\"Power\":0,\"AdvRec\":1000}";
			}
			else if (key.Equals(KEY_VERSION_0_0_2))
			{
				return "{\"Name\":\"E47E17\",\"EN\":true,\"Node Role\":\"02\",\"Network Channel\":\"11\",\"Network ID\":\"00DCBB\",\"RTLS\":true}";
			}
			else if (key.Equals(KEY_VERSION_0_0_1))
			{
				return "{\"Name\":\"E47E17\",\"EN\":true,\"Node Role\":\"02\",\"Network Channel\":\"11\",\"Network ID\":\"00DCBB\",\"RTLS\":true}";
			}

			// Unknown keys get the 1.0.3 values. This includes the 3.x keys and the 0.0.5 and
			// 0.0.6 sensor keys.
			return getDefaultJsonValues();
		}

		/// <summary>
		/// Force to show second record.
		/// </summary>
		/// <param name="firstJsonConfig"></param>
		/// <returns></returns>
		public bool isDoubleRecords(string firstJsonConfig)
		{
			// Returns true only for text containing none of the 1.1.0 to 2.2.4 keys, "WP_FW", or
			// the words value, items, maximum and minimum. The 0.0.x and 1.0.x schemas here write
			// their bounds as "min"/"max", so they give true. Every check is a substring test on
			// the whole text, so an older schema with "2.1.0" in any string would give false. A
			// null argument throws.
			if (firstJsonConfig.Contains(KEY_VERSION_2_2_4))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_VERSION_2_2_2))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_VERSION_2_2_1))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_VERSION_2_2_0))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_VERSION_2_1_2))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_VERSION_2_1_1))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_VERSION_2_1_0))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_VERSION_2_0_0))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_VERSION_1_1_0))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_SYNOVIO_INFO))
			{
				return false;
			}
			else if (firstJsonConfig.Contains(KEY_V110_VALUE) || firstJsonConfig.Contains(KEY_V110_ITEMS) || firstJsonConfig.Contains(KEY_V110_MAX) ||
					firstJsonConfig.Contains(KEY_V110_MIN))
			{
				return false;
			}
			else
			{
				return true;
			}

		}

		#endregion

		#region methode related to V0.0.x

		/// <summary>
		/// Builds the typed schema object for the 0.0.x and 1.0.x families from a schema document.
		/// The title picks the class: an exact match for 0.0.1 to 0.0.3, and a prefix-plus-suffix
		/// match from 0.0.4 on. For example, "v0.0.4S sWLE" and "v0.0.4ID sWLE" both produce
		/// TagWleConfigV004. The chosen object then reads the same text through fromJson.
		/// </summary>
		public TagWleConfig getConfig(string json)
		{
			// The title is read once, and every branch compares against this single value.
			string version = getFirmwareVersion(json);
			TagWleConfig ble = null;

			if (version.Equals(KEY_VERSION_0_0_1))
			{
				ble = new TagWleConfigV001();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_0_0_2))
			{
				ble = new TagWleConfigV002();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_0_0_3))
			{
				ble = new TagWleConfigV003();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_0_0_4_PREFIX) && version.Contains(KEY_VERSION_0_0_4_SUFFIX))
			{
				ble = new TagWleConfigV004();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_0_0_5_PREFIX) && version.Contains(KEY_VERSION_0_0_5_SUFFIX))
			{
				ble = new TagWleConfigV005();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_0_0_6_PREFIX) && version.Contains(KEY_VERSION_0_0_6_SUFFIX))
			{
				ble = new TagWleConfigV006();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_1_0_0_PREFIX) && version.Contains(KEY_VERSION_1_0_0_SUFFIX))
			{
				ble = new TagWleConfigV100();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_1_0_1_PREFIX) && version.Contains(KEY_VERSION_1_0_1_SUFFIX))
			{
				ble = new TagWleConfigV101();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_1_0_2_PREFIX) && version.Contains(KEY_VERSION_1_0_2_SUFFIX))
			{
				ble = new TagWleConfigV102();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_1_0_3_PREFIX) && version.Contains(KEY_VERSION_1_0_3_SUFFIX))
			{
				ble = new TagWleConfigV103();
				ble.fromJson(json);
			}
			else
			{
				ble = new TagWleConfigV103();
				ble.fromJson(json);
			}

			return ble;
		}

		#endregion

		#region Methods related to V1.1.0

		/// <summary>
		/// Builds the model for the 1.1.0 to 2.2.4 combined documents, chosen by an exact match of
		/// the bare title. Any other title, including the STR_NO_VERSION result that 3.x documents
		/// produce, gives a base TagWle that reads the same text.
		/// </summary>
		public TagWle getTag(string json)
		{
			// Only a bare title such as "2.1.0" matches below; a "v"-prefixed form matches
			// nothing.
			string version = getFirmwareVersion(json);
			TagWle ble = null;

			if (version.Equals(KEY_VERSION_1_1_0))
			{
				ble = new TagWleV110();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_2_0_0))
			{
				ble = new TagWleV200();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_2_1_0))
			{
				ble = new TagWleV210();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_2_1_1))
			{
				ble = new TagWleV211();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_2_1_2))
			{
				ble = new TagWleV212();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_2_2_0))
			{
				ble = new TagWleV220();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_2_2_1))
			{
				ble = new TagWleV221();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_2_2_2))
			{
				ble = new TagWleV222();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_2_2_4))
			{
				ble = new TagWleV224();
				ble.fromJson(json);
			}
			else
			{
				ble = new TagWle();
				ble.fromJson(json);
			}

			return ble;
		}

		#endregion

		#region Methodes mutualisées.

		/// <summary>
		/// Delegates to the object's own toJson; a null argument throws.
		/// </summary>
		public string toJson(TagWleConfig ble)
		{
			return ble.toJson();
		}

		/// <summary>
		/// Builds the values object for a 0.0.x or 1.0.x key, using the same matching as getConfig.
		/// The version is passed in rather than read from the JSON, so it can come from
		/// getVersionsNames or from getFirmwareVersion on the paired schema. Unmatched keys produce
		/// a TagWleValuesV102 object.
		/// </summary>
		public TagWleValues getvalues(string version, string json)
		{
			TagWleValues ble = null;

			if (version.Equals(KEY_VERSION_0_0_1))
			{
				ble = new TagWleValuesV001();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_0_0_2))
			{
				ble = new TagWleValuesV002();
				ble.fromJson(json);
			}
			else if (version.Equals(KEY_VERSION_0_0_3))
			{
				ble = new TagWleValuesV003();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_0_0_4_PREFIX) && version.Contains(KEY_VERSION_0_0_4_SUFFIX))
			{
				ble = new TagWleValuesV004();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_0_0_5_PREFIX) && version.Contains(KEY_VERSION_0_0_5_SUFFIX))
			{
				ble = new TagWleValuesV005();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_0_0_6_PREFIX) && version.Contains(KEY_VERSION_0_0_6_SUFFIX))
			{
				ble = new TagWleValuesV006();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_1_0_0_PREFIX) && version.Contains(KEY_VERSION_1_0_0_SUFFIX))
			{
				ble = new TagWleValuesV100();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_1_0_1_PREFIX) && version.Contains(KEY_VERSION_1_0_1_SUFFIX))
			{
				ble = new TagWleValuesV101();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_1_0_2_PREFIX) && version.Contains(KEY_VERSION_1_0_2_SUFFIX))
			{
				ble = new TagWleValuesV102();
				ble.fromJson(json);
			}
			else if (version.Contains(KEY_VERSION_1_0_3_PREFIX) && version.Contains(KEY_VERSION_1_0_3_SUFFIX))
			{
				ble = new TagWleValuesV103();
				ble.fromJson(json);
			}
			else
			{
				ble = new TagWleValuesV102();
				ble.fromJson(json);
			}

			return ble;
		}

		/// <summary>
		/// Uses the same selection as getConfig but starts from a key and returns an unfilled
		/// object without reading any JSON. Unmatched keys give TagWleConfigV102.
		/// </summary>
		public TagWleConfig createConfigInstance(string version)
		{
			if (version.Equals(KEY_VERSION_0_0_1))
			{
				return new TagWleConfigV001();
			}
			else if (version.Equals(KEY_VERSION_0_0_2))
			{
				return new TagWleConfigV002();
			}
			else if (version.Equals(KEY_VERSION_0_0_3))
			{
				return new TagWleConfigV003();
			}
			else if (version.Contains(KEY_VERSION_0_0_4_PREFIX) && version.Contains(KEY_VERSION_0_0_4_SUFFIX))
			{
				return new TagWleConfigV004();
			}
			else if (version.Contains(KEY_VERSION_0_0_5_PREFIX) && version.Contains(KEY_VERSION_0_0_5_SUFFIX))
			{
				return new TagWleConfigV005();
			}
			else if (version.Contains(KEY_VERSION_0_0_6_PREFIX) && version.Contains(KEY_VERSION_0_0_6_SUFFIX))
			{
				return new TagWleConfigV006();
			}
			else if (version.Contains(KEY_VERSION_1_0_0_PREFIX) && version.Contains(KEY_VERSION_1_0_0_SUFFIX))
			{
				return new TagWleConfigV100();
			}
			else if (version.Contains(KEY_VERSION_1_0_1_PREFIX) && version.Contains(KEY_VERSION_1_0_1_SUFFIX))
			{
				return new TagWleConfigV101();
			}
			else if (version.Contains(KEY_VERSION_1_0_2_PREFIX) && version.Contains(KEY_VERSION_1_0_2_SUFFIX))
			{
				return new TagWleConfigV102();
			}
			else if (version.Contains(KEY_VERSION_1_0_3_PREFIX) && version.Contains(KEY_VERSION_1_0_3_SUFFIX))
			{
				return new TagWleConfigV103();
			}
			else
			{
				return new TagWleConfigV102();
			}
		}

		/// <summary>
		/// Returns an unfilled object for any key. The return type is object because 0.0.x and
		/// 1.0.x keys give TagWleValues types while later keys give TagWle types, so callers must
		/// cast according to the version. From 1.1.0 on the test is Contains, so the key or any
		/// text holding it matches. The older families are tested first, and their titles do not
		/// contain the bare newer numbers.
		/// </summary>
		public object createInstance(string version)
		{
			if (version.Equals(KEY_VERSION_0_0_1))
			{
				return new TagWleValuesV001();
			}
			else if (version.Equals(KEY_VERSION_0_0_2))
			{
				return new TagWleValuesV002();
			}
			else if (version.Equals(KEY_VERSION_0_0_3))
			{
				return new TagWleValuesV003();
			}
			else if (version.Contains(KEY_VERSION_0_0_4_PREFIX) && version.Contains(KEY_VERSION_0_0_4_SUFFIX))
			{
				return new TagWleValuesV004();
			}
			else if (version.Contains(KEY_VERSION_0_0_5_PREFIX) && version.Contains(KEY_VERSION_0_0_5_SUFFIX))
			{
				return new TagWleValuesV005();
			}
			else if (version.Contains(KEY_VERSION_0_0_6_PREFIX) && version.Contains(KEY_VERSION_0_0_6_SUFFIX))
			{
				return new TagWleValuesV006();
			}
			else if (version.Contains(KEY_VERSION_1_0_0_PREFIX) && version.Contains(KEY_VERSION_1_0_0_SUFFIX))
			{
				return new TagWleValuesV100();
			}
			else if (version.Contains(KEY_VERSION_1_0_1_PREFIX) && version.Contains(KEY_VERSION_1_0_1_SUFFIX))
			{
				return new TagWleValuesV101();
			}
			else if (version.Contains(KEY_VERSION_1_0_2_PREFIX) && version.Contains(KEY_VERSION_1_0_2_SUFFIX))
			{
				return new TagWleValuesV102();
			}
			else if (version.Contains(KEY_VERSION_1_0_3_PREFIX) && version.Contains(KEY_VERSION_1_0_3_SUFFIX))
			{
				return new TagWleValuesV103();
			}
			else if (version.Contains(KEY_VERSION_1_1_0))
			{
				return new TagWleV110();
			}
			else if (version.Contains(KEY_VERSION_2_0_0))
			{
				return new TagWleV200();
			}
			else if (version.Contains(KEY_VERSION_2_1_0))
			{
				return new TagWleV210();
			}
			else if (version.Contains(KEY_VERSION_2_1_1))
			{
				return new TagWleV211();
			}
			else if (version.Contains(KEY_VERSION_2_1_2))
			{
				return new TagWleV212();
			}
			else if (version.Contains(KEY_VERSION_2_2_0))
			{
				return new TagWleV220();
			}
			else if (version.Contains(KEY_VERSION_2_2_1))
			{
				return new TagWleV221();
			}
			else if (version.Contains(KEY_VERSION_2_2_2))
			{
				return new TagWleV222();
			}
			else
			{
				return new TagWleV224();
			}
		}

		/// <summary>
		/// Decides by substring pairs whether a document looks like a 0.0.x or 1.0.x layout. A
		/// match needs the spaced or the compact role or channel name together with the network id
		/// or RTLS, or all three 1.0.x keys EB, Pwr and Rec. The tests run on the raw text, so a
		/// name found inside a value also counts. The 1.1.0 to 2.2.4 templates also contain EB, Pwr
		/// and Rec, so they give true as well. A null json throws.
		/// </summary>
		public bool isWle(string json)
		{
			// For example, the 0.0.1 values contain "Node Role" and "Network ID" and return true
			// here.
			if (json.Contains(TARGET_KEY_NODE_ROLE) &&
				json.Contains(TARGET_KEY_NETWORK_ID))
			{
				return true;
			}
			else if (json.Contains(TARGET_KEY_NETWORK_CHANNEL) &&
				json.Contains(TARGET_KEY_RTLS))
			{
				return true;
			}
			else if (json.Contains(TARGET_KEY_NODE_ROLE_V3) &&
				json.Contains(TARGET_KEY_NETWORK_ID_V3))
			{
				return true;
			}
			else if (json.Contains(TARGET_KEY_NETWORK_CHANNEL_V3) &&
				json.Contains(TARGET_KEY_RTLS))
			{
				return true;
			}
			else if (json.Contains(TARGET_KEY_V100_BLE_ENABLE) &&
					 json.Contains(TARGET_KEY_V100_BLE_POWER) && json.Contains(TARGET_KEY_V100_BLE_REC))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Validates one field by dispatching its key to a rule in TagWleRules or
		/// TagBluetoothRules. The optional min, max and items reach only the rules that take them;
		/// the 1.1.0 class branch passes null bounds whatever the caller gives. Several keys share
		/// a rule; for instance, both RTLS enable keys use matchEnable. A null key throws.
		/// </summary>
		public bool matchValue(string key, object value, object min = null, object max = null, object items = null)
		{
			// Stays false when the key matches no branch, so a field with a new key is rejected
			// until a branch is added for it.
			bool match = false;

			if (key.Equals(TagWleConstants.KEY_TAG_WP_ADDRESS) || key.Equals(TagWleConstants.KEY_TAG_WP_NETWORK_ID))
			{
				match = TagWleRules.matchSynovioAddress(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD))
			{
				match = TagWleRules.matchSynovioBleEmitPeriod(value, min, max);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD_OLD))
			{
				match = TagWleRules.matchSynovioBleEmitPeriodOld(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE_OLD))
			{
				match = TagWleRules.matchEnableBluetooth(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE))
			{
				match = TagWleRules.matchEnableBluetoothv110(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_BLE_NAME) || key.Equals(TagWleConstants.KEY_TAG_WP_BLE_NAME_OLD))
			{
				match = TagBluetoothRules.matchName(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_BLE_POWER) || key.Equals(TagWleConstants.KEY_TAG_WP_BLE_POWER_OLD))
			{
				match = TagBluetoothRules.matchTagPower(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_CHANNEL) || key.Equals(TagWleConstants.KEY_TAG_WP_NETWORK_CHANNEL))
			{
				match = TagWleRules.matchTagChannel(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_CLASS_101))
			{
				match = TagWleRules.matchTagClass(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_CLASS_100))
			{
				match = TagWleRules.matchTagClassInteger(value, min, max);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ENABLE))
			{
				match = TagWleRules.matchEnable(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ENABLE_110))
			{
				match = TagWleRules.matchEnable110(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS))
			{
				match = TagWleRules.matchEnable(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS_V101))
			{
				match = TagWleRules.matchEnable(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_FORMAT))
			{
				match = TagWleRules.matchTagFormat(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_FORMAT_110))
			{
				match = TagWleRules.matchTagFormat110(value, items);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_FORMAT_210))
			{
				match = TagWleRules.matchTagFormat210(value, items);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ID))
			{
				match = TagWleRules.matchTagNameId(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ID_110))
			{
				match = TagWleRules.matchTagNameId_110(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_CLASS_110))
			{
				match = TagWleRules.matchTagClassInteger(value, null, null);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ADDRESS_110))
			{
				match = TagWleRules.matchSynovioAddress110(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_CHANNEL_110))
			{
				match = TagWleRules.matchSynovioChannel110(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_MODE))
			{
				match = TagWleRules.matchTagMode(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_NAME))
			{
				match = TagWleRules.matchTagNameId(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_PMAX))
			{
				match = TagWleRules.matchEnablePmin(value, min, max);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_PMIN))
			{
				match = TagWleRules.matchEnablePmax(value, min, max);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_PERIOD))
			{
				match = TagWleRules.matchEnablePeriod(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_V100))
			{
				match = TagWleRules.matchTagRole(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_V110))
			{
				match = TagWleRules.matchTagRole110(value, items);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_V210))
			{
				match = TagWleRules.matchTagRole210(value, items);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_V220))
			{
				match = TagWleRules.matchTagRole220(value, items);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_OLD))
			{
				match = TagWleRules.matchTagRoleOld(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_NODE_ROLE_FLAG))
			{
				match = TagWleRules.matchTagNodeRoleFlag(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_THRESHOLD))
			{
				match = TagWleRules.matchThresold(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_V100_THRESHOLD))
			{
				match = TagWleRules.matchThresold(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_V110_THRESHOLD))
			{
				match = TagWleRules.matchThresold_110(value, min, max);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_V110_MAG_LAT))
			{
				match = TagWleRules.matchMagLat(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_V110_MOV_LAT))
			{
				match = TagWleRules.matchMovLat(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_LEVEL))
			{
				match = TagWleRules.matchLevel(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_BLE_FORMAT))
			{
				match = TagWleRules.matchSynovioBleFormat(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_UUID))
			{
				match = TagWleRules.matchSynovioUUID(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_MAJOR))
			{
				match = TagWleRules.matchSynovioMajor(value);
			}
			else if (key.Equals(TagWleConstants.KEY_TAG_WP_MINOR))
			{
				match = TagWleRules.matchSynovioMinor(value);
			}

			return match;
		}

		/// <summary>
		/// Lists the sensor formats offered for a hardware type and firmware key, each list
		/// starting with its generation's no-sensor entry: Identification for 1.0.3, NA for 2.0.0,
		/// and NoSensor for 2.1.0 to 2.2.4. The 1.0.3 test is Contains "v1.0.3", which the full
		/// title "v1.0.3sWELA" satisfies. The 2.x tests need the bare key exactly. Any other
		/// combination returns an empty list, such as a 3.x key, another 1.x or 0.0.x key, or an
		/// unlisted hardware type.
		/// </summary>
		public List<object> getAvailableSensors(EnuTagHardwareType hwType, string fwVersion, EnuTagRole wpRole = EnuTagRole.Unknown)
		{
			var list = new List<object>();

			// Anchors get only the no-sensor entry of their generation.
			if (hwType.Equals(EnuTagHardwareType.anchor))
			{
				if (fwVersion.Contains(KEY_VERSION_1_0_3_PREFIX))
				{
					list.Add(EnuTagWleFormat.Identification);
				}
				else if (fwVersion.Equals(KEY_VERSION_2_0_0))
				{
					list.Add(EnuTagWleFormat.NA);
				}
				else if (fwVersion.Equals(KEY_VERSION_2_1_0) ||
						fwVersion.Equals(KEY_VERSION_2_1_1) ||
						fwVersion.Equals(KEY_VERSION_2_1_2) ||
						fwVersion.Equals(KEY_VERSION_2_2_0) ||
						fwVersion.Equals(KEY_VERSION_2_2_1) ||
						fwVersion.Equals(KEY_VERSION_2_2_2) ||
						fwVersion.Equals(KEY_VERSION_2_2_4))
				{
					list.Add(EnuTagWleFormat.NoSensor);
				}
			}
			else if (hwType.Equals(EnuTagHardwareType.puck))
			{
				// Pucks get the widest set. From 2.1.0, TProbe, Pir and Touch are added to the
				// 2.0.0 list, which uses DigiIn200/DigiOut200 in place of the 1.0.3
				// DigiIn/DigiOut.
				if (fwVersion.Contains(KEY_VERSION_1_0_3_PREFIX))
				{
					list.Add(EnuTagWleFormat.Identification);
					list.Add(EnuTagWleFormat.Temperature);
					list.Add(EnuTagWleFormat.Rht);
					list.Add(EnuTagWleFormat.Mag);
					list.Add(EnuTagWleFormat.DigiIn);
					list.Add(EnuTagWleFormat.DigiOut);
				}
				else if (fwVersion.Equals(KEY_VERSION_2_0_0))
				{
					list.Add(EnuTagWleFormat.NA);
					list.Add(EnuTagWleFormat.Temperature);
					list.Add(EnuTagWleFormat.Rht);
					list.Add(EnuTagWleFormat.Mag);
					list.Add(EnuTagWleFormat.Mov);
					list.Add(EnuTagWleFormat.Ang);
					list.Add(EnuTagWleFormat.AnalogIn);
					list.Add(EnuTagWleFormat.DigiIn200);
					list.Add(EnuTagWleFormat.DigiOut200);
				}
				else if (fwVersion.Equals(KEY_VERSION_2_1_0) ||
						fwVersion.Equals(KEY_VERSION_2_1_1) ||
						fwVersion.Equals(KEY_VERSION_2_1_2) ||
						fwVersion.Equals(KEY_VERSION_2_2_0) ||
						fwVersion.Equals(KEY_VERSION_2_2_1) ||
						fwVersion.Equals(KEY_VERSION_2_2_2) ||
						fwVersion.Equals(KEY_VERSION_2_2_4))
				{
					list.Add(EnuTagWleFormat.NoSensor);
					list.Add(EnuTagWleFormat.Temperature);
					list.Add(EnuTagWleFormat.Rht);
					list.Add(EnuTagWleFormat.Mag);
					list.Add(EnuTagWleFormat.Mov);
					list.Add(EnuTagWleFormat.Ang);
					list.Add(EnuTagWleFormat.AnalogIn);
					list.Add(EnuTagWleFormat.DigiIn200);
					list.Add(EnuTagWleFormat.DigiOut200);

					list.Add(EnuTagWleFormat.TProbe);
					list.Add(EnuTagWleFormat.Pir);
					list.Add(EnuTagWleFormat.Touch);
				}
			}
			else if (hwType.Equals(EnuTagHardwareType.coin))
			{
				// Coins offer Temperature and Mag, with Mov and Ang added from 2.0.0.
				if (fwVersion.Contains(KEY_VERSION_1_0_3_PREFIX))
				{
					list.Add(EnuTagWleFormat.Identification);
					list.Add(EnuTagWleFormat.Temperature);
					list.Add(EnuTagWleFormat.Mag);
				}
				else if (fwVersion.Equals(KEY_VERSION_2_0_0))
				{
					list.Add(EnuTagWleFormat.NA);
					list.Add(EnuTagWleFormat.Temperature);
					list.Add(EnuTagWleFormat.Mag);
					list.Add(EnuTagWleFormat.Mov);
					list.Add(EnuTagWleFormat.Ang);
				}
				else if (fwVersion.Equals(KEY_VERSION_2_1_0) ||
						fwVersion.Equals(KEY_VERSION_2_1_1) ||
						fwVersion.Equals(KEY_VERSION_2_1_2) ||
						fwVersion.Equals(KEY_VERSION_2_2_0) ||
						fwVersion.Equals(KEY_VERSION_2_2_1) ||
						fwVersion.Equals(KEY_VERSION_2_2_2) ||
						fwVersion.Equals(KEY_VERSION_2_2_4))
				{
					list.Add(EnuTagWleFormat.NoSensor);
					list.Add(EnuTagWleFormat.Temperature);
					list.Add(EnuTagWleFormat.Mag);
					list.Add(EnuTagWleFormat.Mov);
					list.Add(EnuTagWleFormat.Ang);
				}
			}
			else if (hwType.Equals(EnuTagHardwareType.slim))
			{
				// Slim tags offer At, with Mov and Ang added from 2.0.0.
				if (fwVersion.Contains(KEY_VERSION_1_0_3_PREFIX))
				{
					list.Add(EnuTagWleFormat.Identification);
					list.Add(EnuTagWleFormat.At);
				}
				else if (fwVersion.Equals(KEY_VERSION_2_0_0))
				{
					list.Add(EnuTagWleFormat.NA);
					list.Add(EnuTagWleFormat.At);
					list.Add(EnuTagWleFormat.Mov);
					list.Add(EnuTagWleFormat.Ang);
				}
				else if (fwVersion.Equals(KEY_VERSION_2_1_0) ||
						fwVersion.Equals(KEY_VERSION_2_1_1) ||
						fwVersion.Equals(KEY_VERSION_2_1_2) ||
						fwVersion.Equals(KEY_VERSION_2_2_0) ||
						fwVersion.Equals(KEY_VERSION_2_2_1) ||
						fwVersion.Equals(KEY_VERSION_2_2_2) ||
						fwVersion.Equals(KEY_VERSION_2_2_4))
				{
					list.Add(EnuTagWleFormat.NoSensor);
					list.Add(EnuTagWleFormat.At);
					list.Add(EnuTagWleFormat.Mov);
					list.Add(EnuTagWleFormat.Ang);
				}
			}
			else if (hwType.Equals(EnuTagHardwareType.lite))
			{
				// Lite has no 1.0.3 branch, so a 1.0.3 key gives an empty list. From 2.0.0 it
				// offers only Mov and Ang after the no-sensor entry.
				if (fwVersion.Equals(KEY_VERSION_2_0_0))
				{
					list.Add(EnuTagWleFormat.NA);
					list.Add(EnuTagWleFormat.Mov);
					list.Add(EnuTagWleFormat.Ang);
				}
				else if (fwVersion.Equals(KEY_VERSION_2_1_0) ||
					fwVersion.Equals(KEY_VERSION_2_1_1) ||
					fwVersion.Equals(KEY_VERSION_2_1_2) ||
					fwVersion.Equals(KEY_VERSION_2_2_0) ||
					fwVersion.Equals(KEY_VERSION_2_2_1) ||
					fwVersion.Equals(KEY_VERSION_2_2_2) ||
					fwVersion.Equals(KEY_VERSION_2_2_4))
				{
					list.Add(EnuTagWleFormat.NoSensor);
					list.Add(EnuTagWleFormat.Mov);
					list.Add(EnuTagWleFormat.Ang);
				}
			}

			return list;
		}



		#endregion

	}
}
