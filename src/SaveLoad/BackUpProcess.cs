/*
 * Saves and loads the game state as one file and, on auto-save, reports a leaderboard score and
 * achievements to the social platform. Saving serializes the player, field and misc parameters
 * into memory and hashes them with SHA-256. It then writes a magic string, the hash reversed and
 * bit-inverted, and the data. Loading checks the string and the hash before handing the bytes back
 * to the parameters in the same order. AutoSaveProcess builds the past report, runs the
 * achievement checks if social auth is done, then saves; achievement state lives in MiscParam's
 * AchieveBackup and GetAchieve flags and the static isAchievement.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace SaveLoad
{
	public class BackUpProcess
	{
		#region FileName

		// ====================================================================
		/// <summary>
		/// 保存データのファイル名
		/// </summary>
		internal const string sFileName = "game.dat";

		/// <summary>
		/// バックアップファイルの最初につける魔法の数字（自由）
		/// </summary>
		const string sMagicNumber = "SubarAsikiKonosEkai000000";

		#endregion


		#region Method
		// ====================================================================

		/// <summary>
		/// 保存データのファイルパスを返す
		/// </summary>
		/// <param name="inFileName">保存データのファイル名</param>
		/// <returns></returns>
		internal static string GetSaveDataPath(string inFileName)
		{
			// マニュアルによるとDataのあるディレクトリに。
			string s = Application.dataPath.Substring(0, Application.dataPath.Length - ("/Data".Length));
			// Cuts the five characters of "/Data" and then the last path segment, e.g.
			// "/x/y/App.app/Data" becomes "/x/y/App.app", then "/x/y", giving
			// "/x/y/Documents/game.dat".
			s = s.Substring(0, s.LastIndexOf('/'));
			return s + "/Documents/" + inFileName;
		}

		/// <summary>
		/// セーブデータを記入
		/// </summary>
		/// <param name="inBinaryWrite"></param>
		static void WriteSaveBinary(BinaryWriter inBinaryWrite)
		{
			// The order player, field, misc is the file layout; ReadSaveBinary must read in the
			// same order or each part would consume another's bytes.
			PlayerParam.GetPlayerParam.Serialize(inBinaryWrite);
			Global.GetFieldParam().Serialize(inBinaryWrite);
			Global.GetMiscParam().Serialize(inBinaryWrite);
		}

		/// <summary>
		/// セーブデータを読込
		/// </summary>
		/// <param name="inBinaryReader"></param>
		static void ReadSaveBinary(BinaryReader inBinaryReader)
		{
			PlayerParam.GetPlayerParam.Deserialize(inBinaryReader);
			Global.GetFieldParam().Deserialize(inBinaryReader);
			Global.GetMiscParam().Deserialize(inBinaryReader);
		}

		/// <summary>
		/// 自動保存（裏処理）
		/// </summary>
		/// <returns></returns>
		public static eSaveResult AutoSaveProcess()
		{
			PlayerParam player = PlayerParam.GetPlayerParam;
			// Runs before the achievement checks, which read p.PastReport.
			player.SavePastReportDataMake(PlayerParam.eChapterType.None);

			// ソーシャルが認証終わってる場合のみ送信
			if (MiscParam.GetMiscParam.IsSocialAuthed)
			{
				// Cleared so that afterwards isAchievement tells whether this pass unlocked
				// anything new; the checks run before SaveProcess, so flags they set in
				// MiscParam.GetMiscParam are changed before the data is written.
				isAchievement = false;
				GameCenterProcess();
			}

			return SaveProcess();
		}

		/// <summary>
		/// 保存処理を行います
		/// </summary>
		public static eSaveResult SaveProcess()
		{
			// Stays Failure unless the whole file write completes; any exception from serializing,
			// hashing or writing is swallowed and reported as Failure.
			eSaveResult result = eSaveResult.Failure;

			using (MemoryStream s = new MemoryStream())
			{
				BinaryWriter w = new BinaryWriter(s);

				// SHA-256 yields 256 bits, so the buffer is 32 bytes.
				SHA256 sha256 = new SHA256Managed();
				byte[] result_sha256 = new byte[sha256.HashSize / 8];
				try
				{
					WriteSaveBinary(w);
					// Rewind so the hash covers the serialized data from its first byte;
					// ComputeHash reads to the end of the stream.
					s.Seek(0, SeekOrigin.Begin);

					// データのハッシュ値計算
					byte[] data = sha256.ComputeHash(w.BaseStream);
					for (int i = 0; i < data.Length; ++i)
					{
						// Stored form of the hash: byte order reversed and each byte inverted,
						// e.g. data[0] = 0x12 lands in result_sha256[31] as 0xED. LoadProcess
						// applies the same mapping when comparing.
						result_sha256[(data.Length - 1) - i] = (byte)(~data[i] & 0xFF);
					}

					// FileMode.Create truncates any earlier save. The layout is the magic string
					// (length-prefixed by BinaryWriter), then 32 hash bytes, then the raw save
					// data.
					using (FileStream f = new FileStream(GetSaveDataPath(sFileName), FileMode.Create, FileAccess.Write))
					{
						BinaryWriter wf = new BinaryWriter(f);
						try
						{
							wf.Write(sMagicNumber);
							wf.Write(result_sha256);
							byte[] write = new byte[(int)w.BaseStream.Length];
							// Rewind again because ComputeHash left the position at the end of the
							// stream.
							s.Seek(0, SeekOrigin.Begin);
							s.Read(write, 0, (int)w.BaseStream.Length);
							wf.Write(write);
							
							result = eSaveResult.Success;
						}
						catch
						{
							result = eSaveResult.Failure;
						}
						finally
						{
							wf.Close();
						}
					};
				}
				catch (Exception)
				{
					result = eSaveResult.Failure;
				}
				finally
				{
					w.Close();
				}
			};
			
			return result;
		}

		/// <summary>
		/// 読込処理
		/// </summary>
		/// <returns></returns>
		public static eLoadResult LoadProcess()
		{
			// Starts as Failure; NotFileExists and FileBroken are returned early, and Failure
			// covers any exception.
			eLoadResult result = eLoadResult.Failure;

			// ファイルが見つからない
			if (File.Exists(GetSaveDataPath(sFileName)) == false)
			{
				return eLoadResult.NotFileExists;
			}
			using (MemoryStream s = new MemoryStream())
			{
				BinaryWriter w = new BinaryWriter(s);
				try
				{
					using (FileStream f = new FileStream(GetSaveDataPath(sFileName), FileMode.Open, FileAccess.Read))
					{
						// ReadString expects the length-prefixed string SaveProcess wrote; on the
						// early returns below, the finally blocks still close r and w.
						BinaryReader r = new BinaryReader(f);
						try
						{
							// 魔法の数字チェック
							if (r.ReadString().CompareTo(sMagicNumber) != 0)
							{
								return eLoadResult.FileBroken;
							}

							// セーブデータ抜き出し
							SHA256 sha256 = new SHA256Managed();
							// Takes the 32 stored hash bytes, then copies everything after them
							// into s as the save data.
							byte[] enSha256 = r.ReadBytes(sha256.HashSize / 8);
							w.Write(r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position)));
							// Rewind s so the hash is computed over the copied data from its
							// start.
							s.Seek(0, SeekOrigin.Begin);

							// セーブデータのハッシュ値計算

							byte[] result_sha256 = sha256.ComputeHash(w.BaseStream);
							// Reverses SaveProcess's mapping: stored byte i must equal the inverse
							// of computed byte 31 − i. Any mismatch returns FileBroken before any
							// parameter is touched.
							for (int i = 0; i < enSha256.Length; ++i)
							{
								// 値が違ったら終了
								if (result_sha256[((enSha256.Length - 1) - i)] != (byte)(~enSha256[i] & 0xFF))
								{
									return eLoadResult.FileBroken;
								}
							}

							result = eLoadResult.Success;
						}
						catch
						{
							result = eLoadResult.Failure;
						}
						finally
						{
							r.Close();
						}
					};

					// Parameters are overwritten only after both the magic string and the hash
					// have matched.
					if (result != eLoadResult.Success)
					{
						return result;
					}

					// The verified bytes in s are copied into a fresh stream s2, and
					// ReadSaveBinary deserializes from there.
					using (MemoryStream s2 = new MemoryStream())
					{
						BinaryReader r = new BinaryReader(s2);
						try
						{
							byte[] d = new byte[(int)w.BaseStream.Length];
							s.Seek(0, SeekOrigin.Begin);
							s.Read(d, 0, (int)w.BaseStream.Length);
							s2.Write(d, 0, (int)w.BaseStream.Length);
							s2.Seek(0, SeekOrigin.Begin);

							ReadSaveBinary(r);
							result = eLoadResult.Success;
						}
						catch
						{
							result = eLoadResult.Failure;
						}
						finally
						{
							r.Close();
						}
					};
				}
				catch
				{
					result = eLoadResult.Failure;
				}
				finally
				{
					w.Close();
				}
			};
			
			return result;
		}
		#endregion

		/// <summary>
		/// セーブファイルがあるかどうかのチェック
		/// </summary>
		/// <returns></returns>
		public static bool IsSaveFileExists()
		{
			// ファイルが見つからない
			if (File.Exists(GetSaveDataPath(sFileName)) == false)
			{
				return false;
			}

			return true;
		}

		#region Social

		// ソーシャル通信
		static bool isAchievement = false;

		/// <summary>
		/// True when the latest GameCenterProcess pass unlocked at least one new achievement;
		/// AutoSaveProcess resets it before each pass.
		/// </summary>
		static bool IsGetAchievement
		{
			get { return isAchievement; }
		}

		/// <summary>
		/// アチーブメントを送信
		/// </summary>
		/// <param name="id">送信先ID</param>
		static void ReportAchievement(string id)
		{
			// Note : 今回は何もコールバックしない（待たない
			Social.ReportProgress(id, 100, (bool success) =>
			{
			});
		}

		/// <summary>
		/// スコアを送信
		/// </summary>
		/// <param name="score">スコア</param>
		static void ReportScore(long score)
		{
			// Scores above 141421356 are sent as 0. The report is fire-and-forget, with an empty
			// callback, so its outcome is not acted on.
			if (141421356 < score)
			{
				score = 0;
			}
			// Note : 今回は何もコールバックしない（待たない
			Social.ReportScore(score, MiscParam.LeaderBoardID, (bool success) =>
			{
			});
		}

		/// <summary>
		/// GameCenter処理
		/// </summary>
		static void GameCenterProcess()
		{
			// Each of the 20 achievements follows one pattern. If its bit is clear in
			// AchieveBackup, the condition is tested; when it is met, the bit is set,
			// achievestr[n] is reported at 100 progress and isAchievement is set. If the bit is
			// already set but clear in GetAchieve, the report is sent again.
			MiscParam m = MiscParam.GetMiscParam;
			PlayerParam p = PlayerParam.GetPlayerParam;

			// ソーシャルが認証終わってる場合のみ送信
			if (m.IsSocialAuthed)
			{
				// エスパーポイントを送ります
				ReportScore(p.Report.EsperPoint);

				// 初勝利
				if ((m.AchieveBackup & MiscParam.eAchievement.FirstWin) == 0)
				{
					// Unlocks once the count for item 265 is above zero; several later
					// achievements use the same test with other item ids.
					if (ParameterUtility.GetItemNum(265) > 0)
					{
						m.AchieveBackup |= MiscParam.eAchievement.FirstWin;
						ReportAchievement(m.achievestr[0]);
						isAchievement = true;
					}
				}
				// 過去に受け取った実績
				else if ((m.GetAchieve & MiscParam.eAchievement.FirstWin) == 0)
				{
					ReportAchievement(m.achievestr[0]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.ClearSiki) == 0)
				{
					// Chapter is compared as an int: 7 or more unlocks this one, 14 or more the
					// next, and above 20 also unlocks ClearBeat.
					if ((int)p.PastReport.Chapter >= 7)
					{
						m.AchieveBackup |= MiscParam.eAchievement.ClearSiki;
						ReportAchievement(m.achievestr[1]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.ClearSiki) == 0)
				{
					ReportAchievement(m.achievestr[1]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.ClearJoshua) == 0)
				{
					if ((int)p.PastReport.Chapter >= 14)
					{
						m.AchieveBackup |= MiscParam.eAchievement.ClearJoshua;
						ReportAchievement(m.achievestr[2]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.ClearJoshua) == 0)
				{
					ReportAchievement(m.achievestr[2]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.ClearBeat) == 0)
				{
					if (ParameterUtility.GetItemNum(712) > 0 || (int)p.PastReport.Chapter > 20)
					{
						m.AchieveBackup |= MiscParam.eAchievement.ClearBeat;
						ReportAchievement(m.achievestr[3]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.ClearBeat) == 0)
				{
					ReportAchievement(m.achievestr[3]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.MbsWin) == 0)
				{
					if (m.IsMbsWin)
					{
						m.AchieveBackup |= MiscParam.eAchievement.MbsWin;
						ReportAchievement(m.achievestr[4]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.MbsWin) == 0)
				{
					ReportAchievement(m.achievestr[4]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.FirstFriend) == 0)
				{
					// Scans at most the first 99 friend entries and stops at the first non-empty
					// uniqueID.
					bool isNotEmpty = false;
					int i = 0;
					MiscParam.ExchangeData[] friendData = m.friendData;
					while (isNotEmpty == false && i < 99)
					{
						if (friendData[i].uniqueID != string.Empty)
						{
							isNotEmpty = true;
						}
						++i;
					}

					if (isNotEmpty)
					{
						m.AchieveBackup |= MiscParam.eAchievement.FirstFriend;
						ReportAchievement(m.achievestr[5]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.FirstFriend) == 0)
				{
					ReportAchievement(m.achievestr[5]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.Friend20) == 0)
				{
					int searchCount = 0, i = 0;
					MiscParam.ExchangeData[] friendData = m.friendData;
					// Counts non-empty uniqueIDs among the first 99 entries and stops once 20 are
					// found, so 20 friends anywhere in that range unlock it.
					while (searchCount < 20 && i < 99)
					{
						if (friendData[i].uniqueID != string.Empty)
							searchCount++;
						++i;
					}
					if (searchCount >= 20)
					{
						m.AchieveBackup |= MiscParam.eAchievement.Friend20;
						ReportAchievement(m.achievestr[6]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.Friend20) == 0)
				{
					ReportAchievement(m.achievestr[6]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.ExItemGet) == 0)
				{
					if (ParameterUtility.GetItemNum(427) > 0)
					{
						m.AchieveBackup |= MiscParam.eAchievement.ExItemGet;
						ReportAchievement(m.achievestr[7]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.ExItemGet) == 0)
				{
					ReportAchievement(m.achievestr[7]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.PigComp) == 0)
				{
					int i = 0;
					bool isNotComp = false;
					// Checks indices 0 to 21; any value above zero blocks the unlock, so all 22
					// must be zero.
					while (i < 22 && isNotComp == false)
					{
						if (UIChapterLayout.Global_GetPigLive((short)i) > 0)
						{
							isNotComp = true;
						}
						++i;
					}
					if (isNotComp == false)
					{
						m.AchieveBackup |= (MiscParam.eAchievement.PigComp);
						ReportAchievement(m.achievestr[8]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.PigComp) == 0)
				{
					ReportAchievement(m.achievestr[8]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.AbilMax) == 0)
				{
					int i = 0;
					bool isMax = false;
					// Checks the first 280 item entries; one with IsAbilityFlag false sets isMax
					// and blocks the unlock, so every one of the 280 flags must be true.
					while (i < 280 && isMax == false)
					{
						if (p.ItemGet.ItemGetArray[i].IsAbilityFlag == false)
						{
							isMax = true;
						}
						++i;
					}
					if (isMax == false)
					{
						m.AchieveBackup |= MiscParam.eAchievement.AbilMax;
						ReportAchievement(m.achievestr[9]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.AbilMax) == 0)
				{
					ReportAchievement(m.achievestr[9]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.LevelMax) == 0)
				{
					if (p.Neku.LevelMax >= 100)
					{
						m.AchieveBackup |= (MiscParam.eAchievement.LevelMax);
						ReportAchievement(m.achievestr[10]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.LevelMax) == 0)
				{
					ReportAchievement(m.achievestr[10]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.TimeAtkClr) == 0)
				{
					if (ParameterUtility.GetItemNum(552) > 0)
					{
						m.AchieveBackup |= MiscParam.eAchievement.TimeAtkClr;
						ReportAchievement(m.achievestr[11]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.TimeAtkClr) == 0)
				{
					ReportAchievement(m.achievestr[11]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.MbsMaster) == 0)
				{
					if (ParameterUtility.GetItemNum(548) > 0)
					{
						m.AchieveBackup |= MiscParam.eAchievement.MbsMaster;
						ReportAchievement(m.achievestr[12]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.MbsMaster) == 0)
				{
					ReportAchievement(m.achievestr[12]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.NoizeComp) == 0)
				{
					// These completion checks need exact equality: 96 here, 304 for badges, and
					// GetItemMax for items.
					if (p.Report.NoizeNum == 96)
					{
						m.AchieveBackup |= (MiscParam.eAchievement.NoizeComp);
						ReportAchievement(m.achievestr[13]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.NoizeComp) == 0)
				{
					ReportAchievement(m.achievestr[13]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.MstBdgComp) == 0)
				{
					if (p.Report.MasterBudgeNum == 304)
					{
						m.AchieveBackup |= (MiscParam.eAchievement.MstBdgComp);
						ReportAchievement(m.achievestr[14]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.MstBdgComp) == 0)
				{
					ReportAchievement(m.achievestr[14]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.ItemComp) == 0)
				{
					if (p.Report.ItemNum == (ushort)Item.ItemParam.GetItemMax())
					{
						m.AchieveBackup |= (MiscParam.eAchievement.ItemComp);
						ReportAchievement(m.achievestr[15]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.ItemComp) == 0)
				{
					ReportAchievement(m.achievestr[15]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.TmAtkRankS) == 0)
				{
					// TimeAttack times 60, truncated to uint. It unlocks when the result is
					// nonzero and below 70800: e.g. 1000 gives 60000 and passes, while 1180 gives
					// 70800 and fails.
					uint time = (uint)(p.Report.TimeAttack * 60.0f);

					if (time != 0 && time / 70800.0f < 1.0f)
					{
						m.AchieveBackup |= (MiscParam.eAchievement.TmAtkRankS);
						ReportAchievement(m.achievestr[16]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.TmAtkRankS) == 0)
				{
					ReportAchievement(m.achievestr[16]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.EsperRankS) == 0)
				{
					uint esper_point = p.Report.EsperPoint;
					// The range 10000 to 141421356 is inclusive; points above the upper bound do
					// not unlock it, just as ReportScore sends such scores as 0.
					if (esper_point >= 10000 && esper_point <= 141421356)
					{
						m.AchieveBackup |= (MiscParam.eAchievement.EsperRankS);
						ReportAchievement(m.achievestr[17]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.EsperRankS) == 0)
				{
					ReportAchievement(m.achievestr[17]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.FinalEnd) == 0)
				{
					// Reads a static flag on EndPictureMain, so it unlocks only if that flag is
					// set when this pass runs.
					if (EndPictureMain.mIsTrueEnd)
					{
						m.AchieveBackup |= (MiscParam.eAchievement.FinalEnd);
						ReportAchievement(m.achievestr[18]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.FinalEnd) == 0)
				{
					ReportAchievement(m.achievestr[18]);
				}
				if ((m.AchieveBackup & MiscParam.eAchievement.FinalEnemy) == 0)
				{
					if (ParameterUtility.GetItemNum(549) > 0)
					{
						m.AchieveBackup |= MiscParam.eAchievement.FinalEnemy;
						ReportAchievement(m.achievestr[19]);
						isAchievement = true;
					}
				}
				else if ((m.GetAchieve & MiscParam.eAchievement.FinalEnemy) == 0)
				{
					ReportAchievement(m.achievestr[19]);
				}

				// Called once, after every report of this pass has been issued.
				MiscParam.GetMiscParam.UpdateGetAchieve();
				
			}
		}

		#endregion
	}
}
