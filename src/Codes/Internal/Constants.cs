/*
 * Named integer constants, grouped by name prefix, for other code to use in place of literal
 * numbers. Being const, each value is copied into every place that uses it when that code is
 * compiled, so changing a value here takes effect only in code rebuilt afterwards. The Slot, Key,
 * Step, Pos and Mode groups use separate numeric ranges that do not overlap (1264–1279, 1280–1407,
 * 1408–1447, 1504–1513, 1536–1591). The Index, Tag and Flag groups share small values with one
 * another, so a bare int cannot show which group it came from, and the caller must know that from
 * context.
 */
namespace FendaLin.Basic.Codes.Internal
{
    /// <summary>
    /// Holds only const fields and no instance state. Because the constructor is private, no other
    /// type can create or derive from it, so members are always reached as Constants.Name.
    /// </summary>
    internal class Constants
    {
        #region Frozen list

        /// <summary>
        /// Each Flag value from 1 to 512 and from 4096 to 32768 is a single power of two, so these
        /// can be combined with | and tested with &amp;. For example, Flag2 | Flag8 gives 10, and
        /// 10 &amp; Flag8 is non-zero while 10 &amp; Flag4 is zero.
        /// </summary>
        public const int Flag1 = 1;
        public const int Flag2 = 2;
        public const int Flag4 = 4;
        public const int Flag8 = 8;
        public const int Flag16 = 16;
        public const int Flag32 = 32;
        public const int Flag64 = 64;
        public const int Flag128 = 128;
        public const int Flag256 = 256;
        public const int Flag512 = 512;
        /// <summary>
        /// 640 is not a single bit: it equals Flag512 | Flag128 (512 + 128). A test like (x &amp;
        /// Flag640) != 0 is true when either of those two bits is set. A test for both needs (x
        /// &amp; Flag640) == Flag640.
        /// </summary>
        public const int Flag640 = 640;
        /// <summary>
        /// The bit values jump from 512 to 4096, so no Flag here uses 1024 or 2048. All values
        /// through Flag32768 fit in the low 16 bits of the int.
        /// </summary>
        public const int Flag4096 = 4096;
        public const int Flag8192 = 8192;
        public const int Flag16384 = 16384;
        public const int Flag32768 = 32768;
        /// <summary>
        /// The Key run covers 1280 through 1407 in steps of one, with three values left out (1295,
        /// 1311 and 1358), giving 125 names. It begins right after the last Slot value (1279) and
        /// ends right before the first Step value (1408).
        /// </summary>
        public const int Key1280 = 1280;
        public const int Key1281 = 1281;
        public const int Key1282 = 1282;
        public const int Key1283 = 1283;
        public const int Key1284 = 1284;
        public const int Key1285 = 1285;
        public const int Key1286 = 1286;
        public const int Key1287 = 1287;
        public const int Key1288 = 1288;
        public const int Key1289 = 1289;
        public const int Key1290 = 1290;
        public const int Key1291 = 1291;
        public const int Key1292 = 1292;
        public const int Key1293 = 1293;
        public const int Key1294 = 1294;
        /// <summary>
        /// 1295 has no name, so the run goes straight from Key1294 to Key1296. Code that loops over
        /// the Key range by adding one will pass through a value that matches no constant here.
        /// </summary>
        public const int Key1296 = 1296;
        public const int Key1297 = 1297;
        public const int Key1298 = 1298;
        public const int Key1299 = 1299;
        public const int Key1300 = 1300;
        public const int Key1301 = 1301;
        public const int Key1302 = 1302;
        public const int Key1303 = 1303;
        public const int Key1304 = 1304;
        public const int Key1305 = 1305;
        public const int Key1306 = 1306;
        public const int Key1307 = 1307;
        public const int Key1308 = 1308;
        public const int Key1309 = 1309;
        public const int Key1310 = 1310;
        /// <summary>
        /// 1311 is skipped here, in the same way as 1295 above.
        /// </summary>
        public const int Key1312 = 1312;
        public const int Key1313 = 1313;
        public const int Key1314 = 1314;
        public const int Key1315 = 1315;
        public const int Key1316 = 1316;
        public const int Key1317 = 1317;
        public const int Key1318 = 1318;
        public const int Key1319 = 1319;
        public const int Key1320 = 1320;
        public const int Key1321 = 1321;
        public const int Key1322 = 1322;
        public const int Key1323 = 1323;
        public const int Key1324 = 1324;
        public const int Key1325 = 1325;
        public const int Key1326 = 1326;
        public const int Key1327 = 1327;
        public const int Key1328 = 1328;
        public const int Key1329 = 1329;
        public const int Key1330 = 1330;
        public const int Key1331 = 1331;
        public const int Key1332 = 1332;
        public const int Key1333 = 1333;
        public const int Key1334 = 1334;
        public const int Key1335 = 1335;
        public const int Key1336 = 1336;
        public const int Key1337 = 1337;
        public const int Key1338 = 1338;
        public const int Key1339 = 1339;
        public const int Key1340 = 1340;
        public const int Key1341 = 1341;
        public const int Key1342 = 1342;
        public const int Key1343 = 1343;
        public const int Key1344 = 1344;
        public const int Key1345 = 1345;
        public const int Key1346 = 1346;
        public const int Key1347 = 1347;
        public const int Key1348 = 1348;
        public const int Key1349 = 1349;
        public const int Key1350 = 1350;
        public const int Key1351 = 1351;
        public const int Key1352 = 1352;
        public const int Key1353 = 1353;
        public const int Key1354 = 1354;
        public const int Key1355 = 1355;
        public const int Key1356 = 1356;
        public const int Key1357 = 1357;
        /// <summary>
        /// 1358 is the third value in the Key range with no name.
        /// </summary>
        public const int Key1359 = 1359;
        public const int Key1360 = 1360;
        public const int Key1361 = 1361;
        public const int Key1362 = 1362;
        public const int Key1363 = 1363;
        public const int Key1364 = 1364;
        public const int Key1365 = 1365;
        public const int Key1366 = 1366;
        public const int Key1367 = 1367;
        public const int Key1368 = 1368;
        public const int Key1369 = 1369;
        public const int Key1370 = 1370;
        public const int Key1371 = 1371;
        public const int Key1372 = 1372;
        public const int Key1373 = 1373;
        public const int Key1374 = 1374;
        public const int Key1375 = 1375;
        public const int Key1376 = 1376;
        public const int Key1377 = 1377;
        public const int Key1378 = 1378;
        public const int Key1379 = 1379;
        public const int Key1380 = 1380;
        public const int Key1381 = 1381;
        public const int Key1382 = 1382;
        public const int Key1383 = 1383;
        public const int Key1384 = 1384;
        public const int Key1385 = 1385;
        public const int Key1386 = 1386;
        public const int Key1387 = 1387;
        public const int Key1388 = 1388;
        public const int Key1389 = 1389;
        public const int Key1390 = 1390;
        public const int Key1391 = 1391;
        public const int Key1392 = 1392;
        public const int Key1393 = 1393;
        public const int Key1394 = 1394;
        public const int Key1395 = 1395;
        public const int Key1396 = 1396;
        public const int Key1397 = 1397;
        public const int Key1398 = 1398;
        public const int Key1399 = 1399;
        public const int Key1400 = 1400;
        public const int Key1401 = 1401;
        public const int Key1402 = 1402;
        public const int Key1403 = 1403;
        public const int Key1404 = 1404;
        public const int Key1405 = 1405;
        public const int Key1406 = 1406;
        public const int Key1407 = 1407;
        /// <summary>
        /// Sixteen consecutive values, 1264 through 1279, sitting just below Key1280. A range check
        /// such as v &gt;= Slot1264 &amp;&amp; v &lt;= Slot1279 picks out exactly these.
        /// </summary>
        public const int Slot1264 = 1264;
        public const int Slot1265 = 1265;
        public const int Slot1266 = 1266;
        public const int Slot1267 = 1267;
        public const int Slot1268 = 1268;
        public const int Slot1269 = 1269;
        public const int Slot1270 = 1270;
        public const int Slot1271 = 1271;
        public const int Slot1272 = 1272;
        public const int Slot1273 = 1273;
        public const int Slot1274 = 1274;
        public const int Slot1275 = 1275;
        public const int Slot1276 = 1276;
        public const int Slot1277 = 1277;
        public const int Slot1278 = 1278;
        public const int Slot1279 = 1279;
        /// <summary>
        /// An unbroken run from 1536 through 1591, which is 56 names. No other group here uses
        /// values between Pos1513 and Mode1536, so a value in this range can only match a Mode
        /// constant.
        /// </summary>
        public const int Mode1536 = 1536;
        public const int Mode1537 = 1537;
        public const int Mode1538 = 1538;
        public const int Mode1539 = 1539;
        public const int Mode1540 = 1540;
        public const int Mode1541 = 1541;
        public const int Mode1542 = 1542;
        public const int Mode1543 = 1543;
        public const int Mode1544 = 1544;
        public const int Mode1545 = 1545;
        public const int Mode1546 = 1546;
        public const int Mode1547 = 1547;
        public const int Mode1548 = 1548;
        public const int Mode1549 = 1549;
        public const int Mode1550 = 1550;
        public const int Mode1551 = 1551;
        public const int Mode1552 = 1552;
        public const int Mode1553 = 1553;
        public const int Mode1554 = 1554;
        public const int Mode1555 = 1555;
        public const int Mode1556 = 1556;
        public const int Mode1557 = 1557;
        public const int Mode1558 = 1558;
        public const int Mode1559 = 1559;
        public const int Mode1560 = 1560;
        public const int Mode1561 = 1561;
        public const int Mode1562 = 1562;
        public const int Mode1563 = 1563;
        public const int Mode1564 = 1564;
        public const int Mode1565 = 1565;
        public const int Mode1566 = 1566;
        public const int Mode1567 = 1567;
        public const int Mode1568 = 1568;
        public const int Mode1569 = 1569;
        public const int Mode1570 = 1570;
        public const int Mode1571 = 1571;
        public const int Mode1572 = 1572;
        public const int Mode1573 = 1573;
        public const int Mode1574 = 1574;
        public const int Mode1575 = 1575;
        public const int Mode1576 = 1576;
        public const int Mode1577 = 1577;
        public const int Mode1578 = 1578;
        public const int Mode1579 = 1579;
        public const int Mode1580 = 1580;
        public const int Mode1581 = 1581;
        public const int Mode1582 = 1582;
        public const int Mode1583 = 1583;
        public const int Mode1584 = 1584;
        public const int Mode1585 = 1585;
        public const int Mode1586 = 1586;
        public const int Mode1587 = 1587;
        public const int Mode1588 = 1588;
        public const int Mode1589 = 1589;
        public const int Mode1590 = 1590;
        public const int Mode1591 = 1591;
        /// <summary>
        /// Step starts at 1408, one past Key1407, but is not contiguous: it has 1408 and 1409, then
        /// resumes at 1424.
        /// </summary>
        public const int Step1408 = 1408;
        public const int Step1409 = 1409;
        /// <summary>
        /// 1410 through 1423 are unnamed. From 1424 the run is unbroken through 1447, which is 24
        /// values.
        /// </summary>
        public const int Step1424 = 1424;
        public const int Step1425 = 1425;
        public const int Step1426 = 1426;
        public const int Step1427 = 1427;
        public const int Step1428 = 1428;
        public const int Step1429 = 1429;
        public const int Step1430 = 1430;
        public const int Step1431 = 1431;
        public const int Step1432 = 1432;
        public const int Step1433 = 1433;
        public const int Step1434 = 1434;
        public const int Step1435 = 1435;
        public const int Step1436 = 1436;
        public const int Step1437 = 1437;
        public const int Step1438 = 1438;
        public const int Step1439 = 1439;
        public const int Step1440 = 1440;
        public const int Step1441 = 1441;
        public const int Step1442 = 1442;
        public const int Step1443 = 1443;
        public const int Step1444 = 1444;
        public const int Step1445 = 1445;
        public const int Step1446 = 1446;
        public const int Step1447 = 1447;
        /// <summary>
        /// Ten consecutive values, 1504 through 1513. They are separate from Step (ends at 1447)
        /// and from Mode (starts at 1536).
        /// </summary>
        public const int Pos1504 = 1504;
        public const int Pos1505 = 1505;
        public const int Pos1506 = 1506;
        public const int Pos1507 = 1507;
        public const int Pos1508 = 1508;
        public const int Pos1509 = 1509;
        public const int Pos1510 = 1510;
        public const int Pos1511 = 1511;
        public const int Pos1512 = 1512;
        public const int Pos1513 = 1513;
        /// <summary>
        /// Index values are plain small integers from 0 upward. They equal the Tag values and, at
        /// 1, 2, 4, 8, 16, 32 and 64, the Flag values, so comparing against one of them cannot tell
        /// the groups apart.
        /// </summary>
        public const int Index0 = 0;
        public const int Index1 = 1;
        public const int Index2 = 2;
        public const int Index3 = 3;
        public const int Index4 = 4;
        public const int Index5 = 5;
        public const int Index6 = 6;
        public const int Index7 = 7;
        public const int Index8 = 8;
        public const int Index9 = 9;
        public const int Index10 = 10;
        public const int Index11 = 11;
        public const int Index12 = 12;
        public const int Index13 = 13;
        public const int Index14 = 14;
        public const int Index15 = 15;
        public const int Index16 = 16;
        public const int Index17 = 17;
        public const int Index18 = 18;
        public const int Index19 = 19;
        public const int Index20 = 20;
        public const int Index21 = 21;
        public const int Index22 = 22;
        public const int Index23 = 23;
        public const int Index24 = 24;
        public const int Index25 = 25;
        public const int Index26 = 26;
        public const int Index27 = 27;
        public const int Index28 = 28;
        public const int Index29 = 29;
        /// <summary>
        /// Has the same value as Index29. C# rejects two case labels with equal constant values in
        /// one switch, so only one of these two names can be used as a label in a given switch. Any
        /// comparison treats them as identical.
        /// </summary>
        public const int Index29Alt = 29;
        public const int Index30 = 30;
        public const int Index31 = 31;
        public const int Index32 = 32;
        public const int Index33 = 33;
        public const int Index34 = 34;
        public const int Index35 = 35;
        public const int Index36 = 36;
        public const int Index37 = 37;
        /// <summary>
        /// Index jumps from 37 to 47, so 38 through 46 have no Index name. From 47 the run is
        /// unbroken through 116, which is 70 names.
        /// </summary>
        public const int Index47 = 47;
        public const int Index48 = 48;
        public const int Index49 = 49;
        public const int Index50 = 50;
        public const int Index51 = 51;
        public const int Index52 = 52;
        public const int Index53 = 53;
        public const int Index54 = 54;
        public const int Index55 = 55;
        public const int Index56 = 56;
        public const int Index57 = 57;
        public const int Index58 = 58;
        public const int Index59 = 59;
        public const int Index60 = 60;
        public const int Index61 = 61;
        public const int Index62 = 62;
        public const int Index63 = 63;
        public const int Index64 = 64;
        public const int Index65 = 65;
        public const int Index66 = 66;
        public const int Index67 = 67;
        public const int Index68 = 68;
        public const int Index69 = 69;
        public const int Index70 = 70;
        public const int Index71 = 71;
        public const int Index72 = 72;
        public const int Index73 = 73;
        public const int Index74 = 74;
        public const int Index75 = 75;
        public const int Index76 = 76;
        public const int Index77 = 77;
        public const int Index78 = 78;
        public const int Index79 = 79;
        public const int Index80 = 80;
        public const int Index81 = 81;
        public const int Index82 = 82;
        public const int Index83 = 83;
        public const int Index84 = 84;
        public const int Index85 = 85;
        public const int Index86 = 86;
        public const int Index87 = 87;
        public const int Index88 = 88;
        public const int Index89 = 89;
        public const int Index90 = 90;
        public const int Index91 = 91;
        public const int Index92 = 92;
        public const int Index93 = 93;
        public const int Index94 = 94;
        public const int Index95 = 95;
        public const int Index96 = 96;
        public const int Index97 = 97;
        public const int Index98 = 98;
        public const int Index99 = 99;
        public const int Index100 = 100;
        public const int Index101 = 101;
        public const int Index102 = 102;
        public const int Index103 = 103;
        public const int Index104 = 104;
        public const int Index105 = 105;
        public const int Index106 = 106;
        public const int Index107 = 107;
        public const int Index108 = 108;
        public const int Index109 = 109;
        public const int Index110 = 110;
        public const int Index111 = 111;
        public const int Index112 = 112;
        public const int Index113 = 113;
        public const int Index114 = 114;
        public const int Index115 = 115;
        public const int Index116 = 116;
        /// <summary>
        /// Fifteen consecutive values from 32753 up to 32767. 32767 is short.MaxValue, so every
        /// Limit value fits in a signed 16-bit integer. Adding even one to Limit32767 would leave
        /// that range.
        /// </summary>
        public const int Limit32753 = 32753;
        public const int Limit32754 = 32754;
        public const int Limit32755 = 32755;
        public const int Limit32756 = 32756;
        public const int Limit32757 = 32757;
        public const int Limit32758 = 32758;
        public const int Limit32759 = 32759;
        public const int Limit32760 = 32760;
        public const int Limit32761 = 32761;
        public const int Limit32762 = 32762;
        public const int Limit32763 = 32763;
        public const int Limit32764 = 32764;
        public const int Limit32765 = 32765;
        public const int Limit32766 = 32766;
        /// <summary>
        /// Equal to short.MaxValue, the largest value a short can hold. A cast like
        /// (short)(Limit32767 + 1) wraps around to -32768.
        /// </summary>
        public const int Limit32767 = 32767;
        /// <summary>
        /// An unbroken run from 0 through 43 (44 names), holding the same values as Index0 through
        /// Index37 and overlapping Index47 onward only where the numbers coincide.
        /// </summary>
        public const int Tag0 = 0;
        public const int Tag1 = 1;
        public const int Tag2 = 2;
        public const int Tag3 = 3;
        public const int Tag4 = 4;
        public const int Tag5 = 5;
        public const int Tag6 = 6;
        public const int Tag7 = 7;
        public const int Tag8 = 8;
        public const int Tag9 = 9;
        public const int Tag10 = 10;
        public const int Tag11 = 11;
        public const int Tag12 = 12;
        public const int Tag13 = 13;
        public const int Tag14 = 14;
        public const int Tag15 = 15;
        public const int Tag16 = 16;
        public const int Tag17 = 17;
        public const int Tag18 = 18;
        public const int Tag19 = 19;
        public const int Tag20 = 20;
        public const int Tag21 = 21;
        public const int Tag22 = 22;
        public const int Tag23 = 23;
        public const int Tag24 = 24;
        public const int Tag25 = 25;
        public const int Tag26 = 26;
        public const int Tag27 = 27;
        public const int Tag28 = 28;
        public const int Tag29 = 29;
        public const int Tag30 = 30;
        public const int Tag31 = 31;
        public const int Tag32 = 32;
        public const int Tag33 = 33;
        public const int Tag34 = 34;
        public const int Tag35 = 35;
        public const int Tag36 = 36;
        public const int Tag37 = 37;
        public const int Tag38 = 38;
        public const int Tag39 = 39;
        public const int Tag40 = 40;
        public const int Tag41 = 41;
        public const int Tag42 = 42;
        public const int Tag43 = 43;
        /// <summary>
        /// Stands apart from the run above: nothing named Tag lies between 43 and 1000. A check
        /// such as v &lt;= Tag43 therefore does not include this value.
        /// </summary>
        public const int Tag1000 = 1000;
        #endregion

        /// <summary>
        /// Private and empty, so the class has no instances. All access goes through the const
        /// fields above, which need no object.
        /// </summary>
        private Constants()
        {
        }
    }
}
