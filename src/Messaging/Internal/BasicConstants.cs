/*
 * Gives one internal home to named integer constants in five groups: bit flags, command numbers,
 * codes, kinds and ids, each group marked by the prefix on its names. The class holds no state and
 * has no methods; other code reads the values through the type name, as BasicConstants.Flag0004.
 * Since they are const, C# copies each value into every place it is used, so a changed value only
 * takes effect in code that is rebuilt. Within a group each name ends in its own value, hex for
 * flags and decimal elsewhere, except Flag0280 and Code29Alias, whose values are built from other
 * constants.
 */
namespace FendaLin.Basic.Messaging.Internal
{
    /// <summary>
    /// Every member is a public int constant, but it can be reached only from inside this assembly
    /// because the class itself is internal; the public modifier on the constants does not widen
    /// that.
    /// </summary>
    internal class BasicConstants
    {
        /// <summary>
        /// The flags from here through Flag8000 are single bits, apart from Flag0280, so they can be
        /// combined with | and tested with &amp;.
        /// </summary>
        public const int Flag0001 = 0x0001;
        /// <summary>
        /// No two of these share a bit, so ORing them never loses one: Flag0001 | Flag0004 |
        /// Flag0100 gives 0x0105 (261), and masking that with Flag0004 yields 0x0004, which is
        /// nonzero, while masking it with Flag0002 yields zero.
        /// </summary>
        public const int Flag0002 = 0x0002;
        public const int Flag0004 = 0x0004;
        public const int Flag0008 = 0x0008;
        public const int Flag0010 = 0x0010;
        public const int Flag0020 = 0x0020;
        public const int Flag0040 = 0x0040;
        public const int Flag0080 = 0x0080;
        public const int Flag0100 = 0x0100;
        public const int Flag0200 = 0x0200;
        /// <summary>
        /// Holds two bits, Flag0200 and Flag0040, so its value is 0x0240 (576). A test such as
        /// (value &amp; Flag0280) != 0 is true when either bit is set; to require both bits,
        /// compare (value &amp; Flag0280) == Flag0280.
        /// </summary>
        public const int Flag0280 = Flag0200 | Flag0040;
        /// <summary>
        /// The list jumps from Flag0200 to Flag1000, so no constant in this group uses bit 0x0400
        /// or bit 0x0800.
        /// </summary>
        public const int Flag1000 = 0x1000;
        public const int Flag2000 = 0x2000;
        public const int Flag4000 = 0x4000;
        /// <summary>
        /// ORing every flag in the group gives 0x03FF | 0xF000 = 0xF3FF (62463). That fits in an
        /// int or an unsigned 16-bit value, but it is larger than a signed 16-bit short can hold,
        /// so it cannot be narrowed to short without a change of sign.
        /// </summary>
        public const int Flag8000 = 0x8000;
        /// <summary>
        /// The Command constants start here. Command1280 to Command1407 form one run, declared in
        /// ascending order, but no constant in it has the value 1295, 1311 or 1358, so code that
        /// walks this range by number cannot expect a name for every value.
        /// </summary>
        public const int Command1280 = 1280;
        public const int Command1281 = 1281;
        public const int Command1282 = 1282;
        public const int Command1283 = 1283;
        public const int Command1284 = 1284;
        public const int Command1285 = 1285;
        public const int Command1286 = 1286;
        public const int Command1287 = 1287;
        public const int Command1288 = 1288;
        public const int Command1289 = 1289;
        public const int Command1290 = 1290;
        public const int Command1291 = 1291;
        public const int Command1292 = 1292;
        public const int Command1293 = 1293;
        public const int Command1294 = 1294;
        /// <summary>
        /// The value 1295 has no constant; the run carries on from 1296.
        /// </summary>
        public const int Command1296 = 1296;
        public const int Command1297 = 1297;
        public const int Command1298 = 1298;
        public const int Command1299 = 1299;
        public const int Command1300 = 1300;
        public const int Command1301 = 1301;
        public const int Command1302 = 1302;
        public const int Command1303 = 1303;
        public const int Command1304 = 1304;
        public const int Command1305 = 1305;
        public const int Command1306 = 1306;
        public const int Command1307 = 1307;
        public const int Command1308 = 1308;
        public const int Command1309 = 1309;
        public const int Command1310 = 1310;
        /// <summary>
        /// The value 1311 has no constant; the run carries on from 1312.
        /// </summary>
        public const int Command1312 = 1312;
        public const int Command1313 = 1313;
        public const int Command1314 = 1314;
        public const int Command1315 = 1315;
        public const int Command1316 = 1316;
        public const int Command1317 = 1317;
        public const int Command1318 = 1318;
        public const int Command1319 = 1319;
        public const int Command1320 = 1320;
        public const int Command1321 = 1321;
        public const int Command1322 = 1322;
        public const int Command1323 = 1323;
        public const int Command1324 = 1324;
        public const int Command1325 = 1325;
        public const int Command1326 = 1326;
        public const int Command1327 = 1327;
        public const int Command1328 = 1328;
        public const int Command1329 = 1329;
        public const int Command1330 = 1330;
        public const int Command1331 = 1331;
        public const int Command1332 = 1332;
        public const int Command1333 = 1333;
        public const int Command1334 = 1334;
        public const int Command1335 = 1335;
        public const int Command1336 = 1336;
        public const int Command1337 = 1337;
        public const int Command1338 = 1338;
        public const int Command1339 = 1339;
        public const int Command1340 = 1340;
        public const int Command1341 = 1341;
        public const int Command1342 = 1342;
        public const int Command1343 = 1343;
        public const int Command1344 = 1344;
        public const int Command1345 = 1345;
        public const int Command1346 = 1346;
        public const int Command1347 = 1347;
        public const int Command1348 = 1348;
        public const int Command1349 = 1349;
        public const int Command1350 = 1350;
        public const int Command1351 = 1351;
        public const int Command1352 = 1352;
        public const int Command1353 = 1353;
        public const int Command1354 = 1354;
        public const int Command1355 = 1355;
        public const int Command1356 = 1356;
        public const int Command1357 = 1357;
        /// <summary>
        /// The value 1358 has no constant; the run carries on from 1359.
        /// </summary>
        public const int Command1359 = 1359;
        public const int Command1360 = 1360;
        public const int Command1361 = 1361;
        public const int Command1362 = 1362;
        public const int Command1363 = 1363;
        public const int Command1364 = 1364;
        public const int Command1365 = 1365;
        public const int Command1366 = 1366;
        public const int Command1367 = 1367;
        public const int Command1368 = 1368;
        public const int Command1369 = 1369;
        public const int Command1370 = 1370;
        public const int Command1371 = 1371;
        public const int Command1372 = 1372;
        public const int Command1373 = 1373;
        public const int Command1374 = 1374;
        public const int Command1375 = 1375;
        public const int Command1376 = 1376;
        public const int Command1377 = 1377;
        public const int Command1378 = 1378;
        public const int Command1379 = 1379;
        public const int Command1380 = 1380;
        public const int Command1381 = 1381;
        public const int Command1382 = 1382;
        public const int Command1383 = 1383;
        public const int Command1384 = 1384;
        public const int Command1385 = 1385;
        public const int Command1386 = 1386;
        public const int Command1387 = 1387;
        public const int Command1388 = 1388;
        public const int Command1389 = 1389;
        public const int Command1390 = 1390;
        public const int Command1391 = 1391;
        public const int Command1392 = 1392;
        public const int Command1393 = 1393;
        public const int Command1394 = 1394;
        public const int Command1395 = 1395;
        public const int Command1396 = 1396;
        public const int Command1397 = 1397;
        public const int Command1398 = 1398;
        public const int Command1399 = 1399;
        public const int Command1400 = 1400;
        public const int Command1401 = 1401;
        public const int Command1402 = 1402;
        public const int Command1403 = 1403;
        public const int Command1404 = 1404;
        public const int Command1405 = 1405;
        public const int Command1406 = 1406;
        public const int Command1407 = 1407;
        /// <summary>
        /// Command1264 through Command1279 appear after the 1280 run but hold lower numbers. C#
        /// gives the order of constant declarations no meaning, so this placement changes nothing.
        /// Taken with the 1280 run they cover 1264 to 1407, apart from the three values skipped
        /// above.
        /// </summary>
        public const int Command1264 = 1264;
        public const int Command1265 = 1265;
        public const int Command1266 = 1266;
        public const int Command1267 = 1267;
        public const int Command1268 = 1268;
        public const int Command1269 = 1269;
        public const int Command1270 = 1270;
        public const int Command1271 = 1271;
        public const int Command1272 = 1272;
        public const int Command1273 = 1273;
        public const int Command1274 = 1274;
        public const int Command1275 = 1275;
        public const int Command1276 = 1276;
        public const int Command1277 = 1277;
        public const int Command1278 = 1278;
        public const int Command1279 = 1279;
        /// <summary>
        /// Command1536 to Command1587 are 52 consecutive values, declared here ahead of blocks that
        /// hold lower numbers.
        /// </summary>
        public const int Command1536 = 1536;
        public const int Command1537 = 1537;
        public const int Command1538 = 1538;
        public const int Command1539 = 1539;
        public const int Command1540 = 1540;
        public const int Command1541 = 1541;
        public const int Command1542 = 1542;
        public const int Command1543 = 1543;
        public const int Command1544 = 1544;
        public const int Command1545 = 1545;
        public const int Command1546 = 1546;
        public const int Command1547 = 1547;
        public const int Command1548 = 1548;
        public const int Command1549 = 1549;
        public const int Command1550 = 1550;
        public const int Command1551 = 1551;
        public const int Command1552 = 1552;
        public const int Command1553 = 1553;
        public const int Command1554 = 1554;
        public const int Command1555 = 1555;
        public const int Command1556 = 1556;
        public const int Command1557 = 1557;
        public const int Command1558 = 1558;
        public const int Command1559 = 1559;
        public const int Command1560 = 1560;
        public const int Command1561 = 1561;
        public const int Command1562 = 1562;
        public const int Command1563 = 1563;
        public const int Command1564 = 1564;
        public const int Command1565 = 1565;
        public const int Command1566 = 1566;
        public const int Command1567 = 1567;
        public const int Command1568 = 1568;
        public const int Command1569 = 1569;
        public const int Command1570 = 1570;
        public const int Command1571 = 1571;
        public const int Command1572 = 1572;
        public const int Command1573 = 1573;
        public const int Command1574 = 1574;
        public const int Command1575 = 1575;
        public const int Command1576 = 1576;
        public const int Command1577 = 1577;
        public const int Command1578 = 1578;
        public const int Command1579 = 1579;
        public const int Command1580 = 1580;
        public const int Command1581 = 1581;
        public const int Command1582 = 1582;
        public const int Command1583 = 1583;
        public const int Command1584 = 1584;
        public const int Command1585 = 1585;
        public const int Command1586 = 1586;
        public const int Command1587 = 1587;
        /// <summary>
        /// Command1408 and Command1409 carry on directly in value from Command1407, even though
        /// they are declared after the 1536 block.
        /// </summary>
        public const int Command1408 = 1408;
        public const int Command1409 = 1409;
        /// <summary>
        /// Command1424 to Command1443 are twenty consecutive values; nothing in the group has a
        /// value from 1410 to 1423.
        /// </summary>
        public const int Command1424 = 1424;
        public const int Command1425 = 1425;
        public const int Command1426 = 1426;
        public const int Command1427 = 1427;
        public const int Command1428 = 1428;
        public const int Command1429 = 1429;
        public const int Command1430 = 1430;
        public const int Command1431 = 1431;
        public const int Command1432 = 1432;
        public const int Command1433 = 1433;
        public const int Command1434 = 1434;
        public const int Command1435 = 1435;
        public const int Command1436 = 1436;
        public const int Command1437 = 1437;
        public const int Command1438 = 1438;
        public const int Command1439 = 1439;
        public const int Command1440 = 1440;
        public const int Command1441 = 1441;
        public const int Command1442 = 1442;
        public const int Command1443 = 1443;
        /// <summary>
        /// Command1504 to Command1511 are eight values. Checked block by block, no two Command
        /// constants share a value, so all of them could stand as case labels in one switch without
        /// a duplicate-label error.
        /// </summary>
        public const int Command1504 = 1504;
        public const int Command1505 = 1505;
        public const int Command1506 = 1506;
        public const int Command1507 = 1507;
        public const int Command1508 = 1508;
        public const int Command1509 = 1509;
        public const int Command1510 = 1510;
        public const int Command1511 = 1511;
        /// <summary>
        /// Code0 is zero, the default value of an int, so an int field or array element that was
        /// never assigned already compares equal to Code0.
        /// </summary>
        public const int Code0 = 0;
        public const int Code1 = 1;
        public const int Code2 = 2;
        public const int Code3 = 3;
        public const int Code4 = 4;
        public const int Code5 = 5;
        public const int Code6 = 6;
        public const int Code7 = 7;
        public const int Code8 = 8;
        public const int Code9 = 9;
        public const int Code10 = 10;
        public const int Code11 = 11;
        public const int Code12 = 12;
        public const int Code13 = 13;
        public const int Code14 = 14;
        public const int Code15 = 15;
        public const int Code16 = 16;
        public const int Code17 = 17;
        public const int Code18 = 18;
        public const int Code19 = 19;
        public const int Code20 = 20;
        public const int Code21 = 21;
        public const int Code22 = 22;
        public const int Code23 = 23;
        public const int Code24 = 24;
        public const int Code25 = 25;
        public const int Code26 = 26;
        public const int Code27 = 27;
        public const int Code28 = 28;
        public const int Code29 = 29;
        /// <summary>
        /// Code29Alias is defined from Code29, so its value is always 29. The two names cannot both
        /// be case labels in one switch, because C# rejects duplicate case values, and any lookup
        /// keyed by value returns the same entry for either name.
        /// </summary>
        public const int Code29Alias = Code29;
        public const int Code30 = 30;
        public const int Code31 = 31;
        public const int Code32 = 32;
        public const int Code33 = 33;
        public const int Code34 = 34;
        public const int Code35 = 35;
        public const int Code36 = 36;
        public const int Code37 = 37;
        /// <summary>
        /// The codes jump from 37 to 47; the values 38 through 46 have no Code constant.
        /// </summary>
        public const int Code47 = 47;
        public const int Code48 = 48;
        public const int Code49 = 49;
        public const int Code50 = 50;
        public const int Code51 = 51;
        public const int Code52 = 52;
        public const int Code53 = 53;
        public const int Code54 = 54;
        public const int Code55 = 55;
        public const int Code56 = 56;
        public const int Code57 = 57;
        public const int Code58 = 58;
        public const int Code59 = 59;
        public const int Code60 = 60;
        public const int Code61 = 61;
        public const int Code62 = 62;
        public const int Code63 = 63;
        public const int Code64 = 64;
        public const int Code65 = 65;
        public const int Code66 = 66;
        public const int Code67 = 67;
        public const int Code68 = 68;
        public const int Code69 = 69;
        public const int Code70 = 70;
        public const int Code71 = 71;
        public const int Code72 = 72;
        public const int Code73 = 73;
        public const int Code74 = 74;
        public const int Code75 = 75;
        public const int Code76 = 76;
        public const int Code77 = 77;
        public const int Code78 = 78;
        public const int Code79 = 79;
        public const int Code80 = 80;
        public const int Code81 = 81;
        public const int Code82 = 82;
        public const int Code83 = 83;
        public const int Code84 = 84;
        public const int Code85 = 85;
        public const int Code86 = 86;
        public const int Code87 = 87;
        public const int Code88 = 88;
        public const int Code89 = 89;
        public const int Code90 = 90;
        public const int Code91 = 91;
        public const int Code92 = 92;
        public const int Code93 = 93;
        public const int Code94 = 94;
        public const int Code95 = 95;
        public const int Code96 = 96;
        public const int Code97 = 97;
        public const int Code98 = 98;
        public const int Code99 = 99;
        public const int Code100 = 100;
        public const int Code101 = 101;
        public const int Code102 = 102;
        public const int Code103 = 103;
        public const int Code104 = 104;
        public const int Code105 = 105;
        public const int Code106 = 106;
        public const int Code107 = 107;
        public const int Code108 = 108;
        public const int Code109 = 109;
        public const int Code110 = 110;
        public const int Code111 = 111;
        public const int Code112 = 112;
        public const int Code113 = 113;
        /// <summary>
        /// Code32753 to Code32767 end at 32767, which is short.MaxValue, so each of them converts
        /// to a signed 16-bit short without overflow, while adding one to Code32767 inside a short
        /// would wrap round to a negative number.
        /// </summary>
        public const int Code32753 = 32753;
        public const int Code32754 = 32754;
        public const int Code32755 = 32755;
        public const int Code32756 = 32756;
        /// <summary>
        /// The value 32757 has no constant; the run carries on from 32758.
        /// </summary>
        public const int Code32758 = 32758;
        public const int Code32759 = 32759;
        public const int Code32760 = 32760;
        public const int Code32761 = 32761;
        public const int Code32762 = 32762;
        public const int Code32763 = 32763;
        public const int Code32764 = 32764;
        public const int Code32765 = 32765;
        public const int Code32766 = 32766;
        public const int Code32767 = 32767;
        /// <summary>
        /// Kind1 to Kind28 are 28 consecutive values starting at 1. As no Kind constant is zero, an
        /// int field that was never assigned matches none of them.
        /// </summary>
        public const int Kind1 = 1;
        public const int Kind2 = 2;
        public const int Kind3 = 3;
        public const int Kind4 = 4;
        public const int Kind5 = 5;
        public const int Kind6 = 6;
        public const int Kind7 = 7;
        public const int Kind8 = 8;
        public const int Kind9 = 9;
        public const int Kind10 = 10;
        public const int Kind11 = 11;
        public const int Kind12 = 12;
        public const int Kind13 = 13;
        public const int Kind14 = 14;
        public const int Kind15 = 15;
        public const int Kind16 = 16;
        public const int Kind17 = 17;
        public const int Kind18 = 18;
        public const int Kind19 = 19;
        public const int Kind20 = 20;
        public const int Kind21 = 21;
        public const int Kind22 = 22;
        public const int Kind23 = 23;
        public const int Kind24 = 24;
        public const int Kind25 = 25;
        public const int Kind26 = 26;
        public const int Kind27 = 27;
        public const int Kind28 = 28;
        /// <summary>
        /// Id0 to Id40 are 41 consecutive values. The groups reuse the same numbers: Id5, Code5 and
        /// Kind5 are all 5, so the compiler cannot stop a Kind being passed where an Id is
        /// expected, and only the name written at the call site tells them apart.
        /// </summary>
        public const int Id0 = 0;
        public const int Id1 = 1;
        public const int Id2 = 2;
        public const int Id3 = 3;
        public const int Id4 = 4;
        public const int Id5 = 5;
        public const int Id6 = 6;
        public const int Id7 = 7;
        public const int Id8 = 8;
        public const int Id9 = 9;
        public const int Id10 = 10;
        public const int Id11 = 11;
        public const int Id12 = 12;
        public const int Id13 = 13;
        public const int Id14 = 14;
        public const int Id15 = 15;
        public const int Id16 = 16;
        public const int Id17 = 17;
        public const int Id18 = 18;
        public const int Id19 = 19;
        public const int Id20 = 20;
        public const int Id21 = 21;
        public const int Id22 = 22;
        public const int Id23 = 23;
        public const int Id24 = 24;
        public const int Id25 = 25;
        public const int Id26 = 26;
        public const int Id27 = 27;
        public const int Id28 = 28;
        public const int Id29 = 29;
        public const int Id30 = 30;
        public const int Id31 = 31;
        public const int Id32 = 32;
        public const int Id33 = 33;
        public const int Id34 = 34;
        public const int Id35 = 35;
        public const int Id36 = 36;
        public const int Id37 = 37;
        public const int Id38 = 38;
        public const int Id39 = 39;
        public const int Id40 = 40;
        /// <summary>
        /// Id1000 stands apart from the Id0 to Id40 run, and the 959 values from 41 to 999 have no
        /// Id constant.
        /// </summary>
        public const int Id1000 = 1000;

        /// <summary>
        /// The private constructor stops code outside the class from creating an instance, so the
        /// constants are reached only through the type name. Without it C# would supply a public
        /// parameterless constructor, as the class is not static. It also blocks derived classes
        /// declared outside this class, since their constructors could not call this one.
        /// </summary>
        private BasicConstants()
        {
        }
    }
}
