/*
 * Translates between named EEPROM columns and their addresses, and steps through the EEPROM one
 * address at a time for two layouts. One is a legacy layout whose start-date and statistic-region
 * blocks move with the DataTypes generation. The other is a fixed layout used by the methods
 * ending in 304. GetEepromAddress turns a column, plus a copy index for repeated blocks, into an
 * address array. GetEepromNext and GetEepromNext304 give the address after a given one and report
 * when the walk ends, while GetEepromColumn and GetEepromColumn304 map a block's start address
 * back to its column, or Null. The only state is the AnalysisComuCommon helper that converts
 * between uint values and address byte arrays; the lookup tables are rebuilt on every call.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using static PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition.CommonEnum;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
     /// <summary>
     /// アドレス管理クラス
     /// </summary>
     public class ManagerAddress
     {
          /// <summary>
          /// 解析共通処理
          /// </summary>
          private AnalysisComuCommon analysisComuCommon;

          /// <summary>
          /// コンストラクタ
          /// </summary>
          /// <param name="comuLog">対象の通信クラス</param>
          public ManagerAddress(CommonLibrary comuLog)
          {
               // The helper is built once from the communication object passed in, and every
               // conversion between uint and address bytes in this class goes through it.
               this.analysisComuCommon = new AnalysisComuCommon(comuLog);
          }

          /// <summary>
          /// EEPROMアドレスを取得
          /// </summary>
          /// <param name="dataType">世代</param>
          /// <param name="col">カラム</param>
          /// <param name="index">インデックス</param>
          /// <param name="adr">アドレス</param>
          public void GetEepromAddress(DataTypes dataType, EepromColumn col, int index, out byte[] adr)
          {
               // Columns of the fixed 304 layout are looked up in this table first. It is rebuilt
               // on every call, and Dictionary.Add throws on a duplicate key, so each column may
               // appear only once.
               var dic = new System.Collections.Generic.Dictionary<EepromColumn, uint>();
               // Month blocks start ten apart from 1050 to 1100, and month 07 starts at 1112.
               // GetEepromNext304 skips 1111 between them, and GetEepromColumn304 holds the same
               // seven start addresses.
               dic.Add(EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth01202305, 1050);
               dic.Add(EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth02202305, 1060);
               dic.Add(EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth03202305, 1070);
               dic.Add(EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth04202305, 1080);
               dic.Add(EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth05202305, 1090);
               dic.Add(EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth06202305, 1100);
               dic.Add(EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth07202305, 1112);
               // Statistic regions A to V are three bytes apart from 768. Each += 3 adds before
               // Add reads the value, so B is 771, C is 774 and V, the 22nd letter, is 768 + 21 ×
               // 3 = 831.
               uint addr2023 = 768;
               dic.Add(EepromColumn.StatisticRegionA202305, addr2023);
               dic.Add(EepromColumn.StatisticRegionB202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionC202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionD202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionE202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionF202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionG202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionH202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionI202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionJ202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionK202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionL202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionM202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionN202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionO202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionP202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionQ202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionR202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionS202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionT202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionU202305, addr2023 += 3);
               dic.Add(EepromColumn.StatisticRegionV202305, addr2023 += 3);
               // A 304-layout column returns here, so dataType and index have no effect on its
               // address.
               if (dic.ContainsKey(col))
               {
                    adr = analysisComuCommon.UInt32ToAddress(dic[col]); return;
               }
               // Only the legacy start-date and region columns use these two bases, but both are
               // computed before the switch for every column. For Type702 they are 27904 and
               // 27922; for any other generation they are 1536 and 1554.
               var addr_startDateTime = GetAddressStartDate(dataType);
               var addr_StatisticsRegionInfo = GetAddressStatistisRegionInfo(dataType);
               switch (col)
               {
                    // Each first-batch column has three copies, and index chooses one: for _011,
                    // index 0 is 282, 1 is 1050 and 2 is 1178. These are the starts that
                    // GetEepromNext links in index order.
                    case EepromColumn.ProcessKeyInformation_FirstBatchProcessingDatetime_011:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(282); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(1050); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(1178); break;
                              // An index other than 0, 1 or 2 gives address 0, which
                              // GetEepromColumn maps to Null.
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_FirstBatchProcessingDatetime_021:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(292); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(1060); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(1188); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_FirstBatchProcessingDatetime_031:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(304); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(1072); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(1200); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    // The start date is the generation's base itself; GetEepromNext reads it as
                    // three bytes, base to base+2.
                    case EepromColumn.StatisticDate:
                         adr = analysisComuCommon.UInt32ToAddress(addr_startDateTime); break;
                    // Region letters are three bytes apart from the generation base: letter k (A =
                    // 0) is at base + 3k. For Type707, R is 1554 + 51 = 1605, matching the region
                    // cases in GetEepromColumn.
                    case EepromColumn.StatisticRegionA:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo); break;
                    case EepromColumn.StatisticRegionB:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 3); break;
                    case EepromColumn.StatisticRegionC:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 6); break;
                    case EepromColumn.StatisticRegionD:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 9); break;
                    case EepromColumn.StatisticRegionE:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 12); break;
                    case EepromColumn.StatisticRegionF:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 15); break;
                    case EepromColumn.StatisticRegionG:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 18); break;
                    case EepromColumn.StatisticRegionH:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 21); break;
                    case EepromColumn.StatisticRegionI:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 24); break;
                    case EepromColumn.StatisticRegionJ:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 27); break;
                    case EepromColumn.StatisticRegionK:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 30); break;
                    case EepromColumn.StatisticRegionL:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 33); break;
                    case EepromColumn.StatisticRegionM:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 36); break;
                    case EepromColumn.StatisticRegionN:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 39); break;
                    case EepromColumn.StatisticRegionO:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 42); break;
                    case EepromColumn.StatisticRegionP:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 45); break;
                    case EepromColumn.StatisticRegionQ:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 48); break;
                    case EepromColumn.StatisticRegionR:
                         adr = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo + 51); break;
                    // These addresses do not depend on dataType. From 347 up to 1792 they start
                    // the blocks that GetEepromNext walks with ChkAdr and cuts short on a zero
                    // byte.
                    case EepromColumn.GibMode:
                         adr = analysisComuCommon.UInt32ToAddress(256); break;
                    case EepromColumn.ChosaMeasOnOff:
                         adr = analysisComuCommon.UInt32ToAddress(266); break;
                    case EepromColumn.SectionExcluMax:
                         adr = analysisComuCommon.UInt32ToAddress(347); break;
                    case EepromColumn.SectionExcluMin:
                         adr = analysisComuCommon.UInt32ToAddress(408); break;
                    case EepromColumn.ExcluMaxRaw:
                         adr = analysisComuCommon.UInt32ToAddress(529); break;
                    case EepromColumn.ExcluMinRaw:
                         adr = analysisComuCommon.UInt32ToAddress(580); break;
                    case EepromColumn.MaintenanceListHash256:
                         adr = analysisComuCommon.UInt32ToAddress(591); break;
                    case EepromColumn.MaintenanceListHash512:
                         adr = analysisComuCommon.UInt32ToAddress(1792); break;
                    case EepromColumn.RoadDetail:
                         adr = analysisComuCommon.UInt32ToAddress(2048); break;
                    // Key-information byte n (01 to 10) has three copies 64 bytes apart. Index 0
                    // gives 49 + n, index 1 adds 64 and index 2 adds 128, so _05 is 54, 118 or
                    // 182. Other indexes give 0.
                    case EepromColumn.ProcessKeyInformation_01:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(50); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(114); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(178); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_02:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(51); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(115); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(179); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_03:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(52); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(116); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(180); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_04:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(53); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(117); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(181); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_05:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(54); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(118); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(182); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_06:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(55); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(119); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(183); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_07:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(56); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(120); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(184); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_08:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(57); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(121); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(185); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_09:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(58); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(122); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(186); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;
                    case EepromColumn.ProcessKeyInformation_10:
                         switch (index)
                         {
                              case 0: adr = analysisComuCommon.UInt32ToAddress(59); break;
                              case 1: adr = analysisComuCommon.UInt32ToAddress(123); break;
                              case 2: adr = analysisComuCommon.UInt32ToAddress(187); break;
                              default: adr = analysisComuCommon.UInt32ToAddress(0); break;
                         }
                         break;

                    // Any other column, including Null, yields address 0 rather than an error.
                    default: adr = analysisComuCommon.UInt32ToAddress(0); break;
               }
          }

          /// <summary>
          /// EEPROM次回アドレスを取得
          /// </summary>
          /// <param name="dataType">世代</param>
          /// <param name="adrOld">前回アドレス</param>
          /// <param name="value">前回値</param>
          /// <param name="adrNew">次回アドレス</param>
          /// <returns>次がある場合はtrue</returns>
          public bool GetEepromNext(DataTypes dataType, byte[] adrOld, byte value, out byte[] adrNew)
          {
               // isNext stays true unless a terminal branch below clears it, and each such branch
               // also sets adrNew to address 0, so a false return always comes with address 0.
               bool isNext = true;
               // value is the byte read at adrOld, and only the ChkAdr blocks consult it. Each
               // steps by one while value is non-zero and jumps to the next block's start on a
               // zero byte or at its last address: 347–407 then 408, 408–528 then 529, 529–579
               // then 580, 580–590 then 591, 591–846 then 1792, and 1792–2047 then 2048.
               uint addr = this.analysisComuCommon.Byte3ToUInt32(adrOld, 0);
               // The settings run 256 to 273 is walked byte by byte, with the two ranges together
               // covering 256–272, and 273 jumps to 347. After the ChkAdr blocks, 2048 to 2050 is
               // read, and 2050 jumps to the key information at 50.
               adrNew = null;

               // Branches are tested in the order written, so the generation-dependent ranges are
               // tried before the fixed ones. For both generations they lie above 1219 and outside
               // every fixed range, so this order changes no result. The start date is three
               // bytes: base and base+1 step by one, and base+2 jumps to the region base.
               var addr_startDateTime = GetAddressStartDate(dataType);
               // Regions are read from base to base+54 one byte at a time, and base+54 ends the
               // walk. That is 1554 through 1608 for Type707 and 27922 through 27976 for Type702.
               var addr_StatisticsRegionInfo = GetAddressStatistisRegionInfo(dataType);

               // The first-batch blocks are read as all three copies before moving on: 282–291,
               // 1050–1059 and 1178–1187, then 292. Next come 292–301, 1060–1069 and 1188–1197,
               // then 304, so 302 and 303 are never visited. Last come 304–323, 1072–1091 and
               // 1200–1219, then the generation's start date.
               if ((282 <= addr && addr < 291) || (1050 <= addr && addr < 1059) || (1178 <= addr && addr < 1187)) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (291 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(1050); }
               else if (1059 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(1178); }
               else if (1187 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(292); }

               else if ((292 <= addr && addr < 301) || (1060 <= addr && addr < 1069) || (1188 <= addr && addr < 1197)) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (301 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(1060); }
               else if (1069 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(1188); }
               else if (1197 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(304); }

               else if ((304 <= addr && addr < 323) || (1072 <= addr && addr < 1091) || (1200 <= addr && addr < 1219)) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (323 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(1072); }
               else if (1091 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(1200); }
               else if (1219 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(addr_startDateTime); }

               else if (addr_startDateTime <= addr && addr < addr_startDateTime + 2) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (addr_startDateTime + 2 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(addr_StatisticsRegionInfo); }
               else if (addr_StatisticsRegionInfo <= addr && addr < addr_StatisticsRegionInfo + 54) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (addr_StatisticsRegionInfo + 54 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(0); isNext = false; }

               else if (256 <= addr && addr <= 265) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (266 <= addr && addr < 273) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (273 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(347); }
               else if (ChkAdr(value, addr, 347, 407, 408, out adrNew)) { }
               else if (ChkAdr(value, addr, 408, 528, 529, out adrNew)) { }
               else if (ChkAdr(value, addr, 529, 579, 580, out adrNew)) { }
               else if (ChkAdr(value, addr, 580, 590, 591, out adrNew)) { }
               else if (ChkAdr(value, addr, 591, 846, 1792, out adrNew)) { }
               else if (ChkAdr(value, addr, 1792, 2047, 2048, out adrNew)) { }
               else if (2048 <= addr && addr < 2050) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (2050 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(50); }
               else if (50 <= addr && addr <= 59) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 64); }
               else if (114 <= addr && addr <= 123) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 64); }
               else if (178 <= addr && addr < 187) { adrNew = analysisComuCommon.UInt32ToAddress(addr - 127); }
               else if (187 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(0); isNext = false; }
               else { adrNew = analysisComuCommon.UInt32ToAddress(0); isNext = false; }

               // The key information is read across its three copies in turn. 50 goes to 114
               // (+64), 114 to 178 (+64), and 178 back to 51 (−127), so the order is 50, 114, 178,
               // 51, 115, 179 … 59, 123, 187. 187, like any address outside every range, ends the
               // walk.
               return isNext;
          }

          /// <summary>
          /// EEPROM次回アドレスを取得（304用）
          /// </summary>
          /// <param name="adrOld">前回アドレス</param>
          /// <param name="value">前回値</param>
          /// <param name="adrNew">次回アドレス</param>
          /// <returns>次がある場合はtrue</returns>
          public bool GetEepromNext304(byte[] adrOld, byte value, out byte[] adrNew)
          {
               // isNext stays true until an address outside the ranges below is reached; adrNew is
               // then address 0.
               bool isNext = true;
               // Date information runs from 1050 to 1110 and from 1112 to 1132, skipping 1111,
               // then moves to the statistic data from 768 to 833. 833 and every other address end
               // the walk. Starting at 1050, the walk passes every start address in
               // GetEepromColumn304's table, and the last region, V, covers 831 to 833.
               uint addr = this.analysisComuCommon.Byte3ToUInt32(adrOld, 0);
               adrNew = null;

               //プロセスキー情報の日付情報取得
               if (1050 <= addr && addr < 1110) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (1110 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(1112); }
               else if (1112 <= addr && addr < 1132) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else if (1132 == addr) { adrNew = analysisComuCommon.UInt32ToAddress(768); }
               //演算データの日付情報取得
               else if (768 <= addr && addr < 833) { adrNew = analysisComuCommon.UInt32ToAddress(addr + 1); }
               else { adrNew = analysisComuCommon.UInt32ToAddress(0); isNext = false; }

               return isNext;
          }

          /// <summary>
          /// EEPROMカラムを取得
          /// </summary>
          /// <param name="adr">アドレス</param>
          /// <param name="col">カラム</param>
          /// <param name="isNullEnd">終了時空データの可能性あり</param>
          public void GetEepromColumn(byte[] adr, out EepromColumn col, out bool isNullEnd)
          {
               // isNullEnd is set only for GibMode at 256 and for the blocks starting at 347, 408,
               // 529, 580, 591 and 1792. Those six are the blocks GetEepromNext cuts short on a
               // zero byte.
               isNullEnd = false;
               // Only block start addresses are recognised, and an address inside a block gives
               // Null. For repeated blocks only the index 0 copy is mapped: 282, 292, 304 and 50
               // to 59. So 1050, 114 or 178 give Null here.
               switch (this.analysisComuCommon.Byte3ToUInt32(adr, 0))
               {
                    case 282: col = EepromColumn.ProcessKeyInformation_FirstBatchProcessingDatetime_011; break;
                    case 292: col = EepromColumn.ProcessKeyInformation_FirstBatchProcessingDatetime_021; break;
                    case 304: col = EepromColumn.ProcessKeyInformation_FirstBatchProcessingDatetime_031; break;
                    // The start-date and region addresses of both generations are accepted here
                    // without a dataType. 1536 and 27904 are the two start dates, and each region
                    // is 18 bytes after its start date plus 3 per letter, e.g. R at 1536 + 18 + 51
                    // = 1605.
                    case 1536: //↓共用
                    case 27904: col = EepromColumn.StatisticDate; break;
                    case 1554:
                    case 27922: col = EepromColumn.StatisticRegionA; break;
                    case 1557:
                    case 27925: col = EepromColumn.StatisticRegionB; break;
                    case 1560:
                    case 27928: col = EepromColumn.StatisticRegionC; break;
                    case 1563:
                    case 27931: col = EepromColumn.StatisticRegionD; break;
                    case 1566:
                    case 27934: col = EepromColumn.StatisticRegionE; break;
                    case 1569:
                    case 27937: col = EepromColumn.StatisticRegionF; break;
                    case 1572:
                    case 27940: col = EepromColumn.StatisticRegionG; break;
                    case 1575:
                    case 27943: col = EepromColumn.StatisticRegionH; break;
                    case 1578:
                    case 27946: col = EepromColumn.StatisticRegionI; break;
                    case 1581:
                    case 27949: col = EepromColumn.StatisticRegionJ; break;
                    case 1584:
                    case 27952: col = EepromColumn.StatisticRegionK; break;
                    case 1587:
                    case 27955: col = EepromColumn.StatisticRegionL; break;
                    case 1590:
                    case 27958: col = EepromColumn.StatisticRegionM; break;
                    case 1593:
                    case 27961: col = EepromColumn.StatisticRegionN; break;
                    case 1596:
                    case 27964: col = EepromColumn.StatisticRegionO; break;
                    case 1599:
                    case 27967: col = EepromColumn.StatisticRegionP; break;
                    case 1602:
                    case 27970: col = EepromColumn.StatisticRegionQ; break;
                    case 1605:
                    case 27973: col = EepromColumn.StatisticRegionR; break;
                    //↑共用
                    case 50: col = EepromColumn.ProcessKeyInformation_01; break;
                    case 51: col = EepromColumn.ProcessKeyInformation_02; break;
                    case 52: col = EepromColumn.ProcessKeyInformation_03; break;
                    case 53: col = EepromColumn.ProcessKeyInformation_04; break;
                    case 54: col = EepromColumn.ProcessKeyInformation_05; break;
                    case 55: col = EepromColumn.ProcessKeyInformation_06; break;
                    case 56: col = EepromColumn.ProcessKeyInformation_07; break;
                    case 57: col = EepromColumn.ProcessKeyInformation_08; break;
                    case 58: col = EepromColumn.ProcessKeyInformation_09; break;
                    case 59: col = EepromColumn.ProcessKeyInformation_10; break;
                    case 256: col = EepromColumn.GibMode; isNullEnd = true; break;
                    case 266: col = EepromColumn.ChosaMeasOnOff; break;
                    case 347: col = EepromColumn.SectionExcluMax; isNullEnd = true; break;
                    case 408: col = EepromColumn.SectionExcluMin; isNullEnd = true; break;
                    case 529: col = EepromColumn.ExcluMaxRaw; isNullEnd = true; break;
                    case 580: col = EepromColumn.ExcluMinRaw; isNullEnd = true; break;
                    case 591: col = EepromColumn.MaintenanceListHash256; isNullEnd = true; break;
                    case 1792: col = EepromColumn.MaintenanceListHash512; isNullEnd = true; break;
                    // 2048 starts the three-byte run that GetEepromNext reads through 2050 before
                    // moving to the key information.
                    case 2048: col = EepromColumn.RoadDetail; break;
                    // Null is also the result for address 0, which GetEepromAddress returns for
                    // unknown columns and the next-address methods return at the end of a walk.
                    default: col = EepromColumn.Null; break;
               }
          }

          /// <summary>
          /// EEPROMカラムを取得（304用）
          /// </summary>
          /// <param name="adr">アドレス</param>
          /// <param name="col">EepromColumn</param>
          /// <param name="isNullEnd">終了時空データの可能性あり</param>
          public void GetEepromColumn304(byte[] adr, out EepromColumn col, out bool isNullEnd)
          {
               // isNullEnd stays false for every address in this layout.
               isNullEnd = false;

               var addr = this.analysisComuCommon.Byte3ToUInt32(adr, 0);

               // This table is the inverse of the 304 table in GetEepromAddress: the same seven
               // month starts, and regions A to V from 768 in steps of 3, with V at 831. It is
               // rebuilt on every call, and because Add throws on a duplicate key, its addresses
               // must stay distinct.
               var dic = new System.Collections.Generic.Dictionary<uint, EepromColumn>();
               dic.Add(1050, EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth01202305);
               dic.Add(1060, EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth02202305);
               dic.Add(1070, EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth03202305);
               dic.Add(1080, EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth04202305);
               dic.Add(1090, EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth05202305);
               dic.Add(1100, EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth06202305);
               dic.Add(1112, EepromColumn.ProcessKeyInfomationFirstBatchProcessingDatetimeMonth07202305);
               uint addr2023 = 768;
               dic.Add(addr2023, EepromColumn.StatisticRegionA202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionB202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionC202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionD202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionE202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionF202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionG202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionH202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionI202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionJ202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionK202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionL202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionM202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionN202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionO202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionP202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionQ202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionR202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionS202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionT202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionU202305);
               dic.Add(addr2023 += 3, EepromColumn.StatisticRegionV202305);
               // Only exact start addresses match; an address inside a block, such as 769, gives
               // Null.
               if (dic.ContainsKey(addr))
               {
                    col = dic[addr];
               }
               else
               {
                    col = EepromColumn.Null;
               }
          }

          /// <summary>
          /// アドレス範囲を確認し次回アドレスを取得
          /// </summary>
          /// <param name="dataType1">前回値</param>
          /// <param name="addr">前回アドレス</param>
          /// <param name="checklow">範囲下限</param>
          /// <param name="checkHigh">範囲上限</param>
          /// <param name="affAddr">終了時の次回アドレス</param>
          /// <param name="addr2">次回アドレス</param>
          /// <returns>範囲内の場合はtrue</returns>
          private bool ChkAdr(byte dataType1, uint addr, uint checklow, uint checkHigh, uint affAddr, out byte[] addr2)
          {
               // When false is returned, addr2 is null. The caller then goes on to its next
               // branch, which assigns adrNew again.
               addr2 = null;
               // The range is inclusive at both ends. dataType1 is the byte just read, not a data
               // type: zero means the block has ended, and so does its last address.
               if (addr >= checklow && addr < checkHigh && dataType1 != 0)
               {
                    // Example with checklow 347, checkHigh 407 and affAddr 408: a non-zero byte at
                    // 350 gives 351.
                    addr2 = analysisComuCommon.UInt32ToAddress(addr + 1);
                    return true;
               }
               else if (addr >= checklow && addr <= checkHigh)//終了時
               {
                    // This branch is reached for a zero byte anywhere in the range or for
                    // checkHigh itself. A zero at 350, or any byte at 407, gives 408, the next
                    // block's start.
                    addr2 = analysisComuCommon.UInt32ToAddress(affAddr);
                    return true;
               }
               // addr lies outside checklow..checkHigh, for example 409 for the range above.
               return false;
          }

          /// <summary>
          /// 開始日時情報のアドレスを分別し取得する
          /// </summary>
          /// <param name="dataType"></param>
          /// <returns>アドレス</returns>
          uint GetAddressStartDate(DataTypes dataType)
          {
               // The initial value is the result for Type707 and for every DataTypes value other
               // than Type702.
               uint addr = 1536;

               switch (dataType)
               {
                    //開始日時情報のアドレスを分別
                    case DataTypes.Type707: addr = 1536; break;
                    case DataTypes.Type702: addr = 27904; break;
               }

               return addr;
          }

          /// <summary>
          /// 測定区間情報のアドレスを分別し取得する
          /// </summary>
          /// <param name="dataType"></param>
          /// <returns>アドレス</returns>
          uint GetAddressStatistisRegionInfo(DataTypes dataType)
          {
               // The region base is always the start date plus 18: 1554 = 1536 + 18 and 27922 =
               // 27904 + 18. The two methods must change together, because GetEepromColumn
               // hard-codes both sets of addresses.
               uint addr = 1554;
               switch (dataType)
               {
                    //測定区間情報のアドレスを分別
                    case DataTypes.Type707: addr = 1554; break;
                    case DataTypes.Type702: addr = 27922; break;
               }

               return addr;
          }

     }
}
