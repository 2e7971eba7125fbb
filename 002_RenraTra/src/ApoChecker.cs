/*
 * Checks whether each of three COM audio processing objects can be created. Each method constructs
 * the object and reads a COMException or FileNotFoundException as absent; any other exception
 * reaches the caller. The finally block releases the COM reference whenever creation succeeded.
 */
using RenraTra.APO;

namespace RenraTra
{
	/// <summary>
	/// APO確認クラス
	/// </summary>
	class ApoChecker
	{
		public static bool isSpeakerAudioEnhancementApoPresent()
		{
			SaeApo apo = null;
			try
			{
				apo = new SaeApo();
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				return false; //例外処理⇒存在しない
			}
			catch (System.IO.FileNotFoundException)
			{
				return false; //例外処理⇒存在しない
			}
			finally
			{
				// apo is non-null only when the constructor returned, so the reference is released
				// only after successful creation, before the return below runs.
				if (apo != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(apo);
			}

			return true; //例外発生せずに正常終了⇒存在する
		}

		public static bool isAudioSourceFilteringApoPresent()
		{
			AsfApo apo = null;
			try
			{
				apo = new AsfApo();
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				return false; //例外処理⇒存在しない
			}
			catch (System.IO.FileNotFoundException)
			{
				return false; //例外処理⇒存在しない
			}
			finally
			{
				if (apo != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(apo);
			}

			return true; //例外発生せずに正常終了⇒存在する
		}

		public static bool isEarphoneAudioEnhancementApoPresent()
		{
			EaeApo apo = null;
			try
			{
				apo = new EaeApo();
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				return false; //例外処理⇒存在しない
			}
			catch (System.IO.FileNotFoundException)
			{
				return false; //例外処理⇒存在しない
			}
			finally
			{
				if (apo != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(apo);
			}

			return true; //例外発生せずに正常終了⇒存在する
		}
	}
}
