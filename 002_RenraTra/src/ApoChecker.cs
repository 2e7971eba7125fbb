using RenraTra.APO;

namespace RenraTra
{
	/// <summary>
	/// APO確認クラス
	/// </summary>
	class ApoChecker
	{
		/// <summary>
		/// Presence is judged by creating the COM object: a COM error or a missing file counts as
		/// absent, and any other exception propagates to the caller.
		/// </summary>
		public static bool isSpeakerAudioEnhancementApoPresent()
		{
			SaeApo au = null;
			try
			{
				au = new SaeApo();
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
				// The probe instance is released at once so the check does not hold the component
				// loaded.
				if (au != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(au);
			}

			return true; //例外発生せずに正常終了⇒存在する
		}

		/// <summary>
		/// Same probe as above, for the source-filtering component.
		/// </summary>
		public static bool isAudioSourceFilteringApoPresent()
		{
			AsfApo au = null;
			try
			{
				au = new AsfApo();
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
				if (au != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(au);
			}

			return true; //例外発生せずに正常終了⇒存在する
		}

		/// <summary>
		/// Same probe as above, for the earphone enhancement component.
		/// </summary>
		public static bool isEarphoneAudioEnhancementApoPresent()
		{
			EaeApo au = null;
			try
			{
				au = new EaeApo();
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
				if (au != null)
					System.Runtime.InteropServices.Marshal.ReleaseComObject(au);
			}

			return true; //例外発生せずに正常終了⇒存在する
		}
	}
}
