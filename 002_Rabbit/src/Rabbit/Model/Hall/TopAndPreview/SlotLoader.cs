/*
 * Loads and saves the hall image for each slot as a Rijndael-encrypted PNG in a hashed
 * subdirectory of the temp path. Both coroutines build the same directory and file name from the
 * slot number, so a load for slot n reads whatever was last saved for slot n. When no saved file
 * exists, the load downloads the shared empty-slot image instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public static class SlotLoader
	{
		/// <summary>
		/// スロット画像リソースの読み込み処理
		/// </summary>
		/// <param name="observer">Observer.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <param name="slotNumber">Slot number.</param>
		public static IEnumerator LoadTextureCoroutine(IObserver<Texture2D> observer, CancellationToken cancellationToken, int slotNumber)
		{
			var hashed = FileManager.Instance.ToHash(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.HALL_SLOT], false);
			var directory = string.Concat(APP_DEFINE.FILE.TEMP_PATH, hashed);
			var fileName = string.Format(APP_DEFINE.FILE.FORMAT_HALL_SLOT_NAME, slotNumber);
			var loaded = false;
			// ReadFile returns the bytes directly, and its callback only signals completion. Null
			// bytes mean there is no saved image for this slot.
			var bytes = FileManager.Instance.ReadFile(directory, fileName, false, null, () => loaded = true);
			while (loaded == false)
			{
				yield return null;
			}
			Texture2D texture2D = null;
			if (bytes == null)
			{
				// 空スロット画像を取得する
				var loading = true;
				// 空スロット画像を取得する為の呼び出しをする
				var emptySlotImagePath = APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_SLOT_EMPTY];
				// If the empty-slot request fails, only loading is cleared, so texture2D stays
				// null and null is emitted.
				var onSuccess = new Action<ImageAccess, Texture2D>((_, emptySlotImage) =>
												{
													loading = false;
													// 空スロット画像リソースを変数に入れる
													texture2D = emptySlotImage;
												});
				var onFail = new Action<Access>(_ =>
												{
													loading = false;
												});
				var imageAccess = new ImageAccess(emptySlotImagePath, onSuccess, onFail, false, false);
				AppMgrs.access.AccessSet(imageAccess, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
				while (loading)
				{
					yield return null;
				}
			}
			else
			{
				// スロット画像の複合化処理だからRijindaelで固定
                var decryptionBytes = UtilSecurity.DecryptionBytes(bytes, APP_CONFIG.SECURITY.RIJINDAEL_MANAGED);
				// The 2x2 size is only a starting size; LoadImage resizes the texture to match the
				// decoded image.
				texture2D = new Texture2D(2, 2, TextureFormat.ARGB32, false);
				texture2D.LoadImage(decryptionBytes);
			}
			// On cancellation neither OnNext nor OnCompleted is called, so subscribers get no
			// final notification.
			if (cancellationToken.IsCancellationRequested == false)
			{
				observer.OnNext(texture2D);
				observer.OnCompleted();
			}
		}

		/// <summary>
		/// スロット画像リソースの保存処理
		/// </summary>
		/// <param name="observer">Observer.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <param name="slotNumber">Slot number.</param>
		/// <param name="texture2D">Texture2 d.</param>
		public static IEnumerator SaveTextureCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, int slotNumber, Texture2D texture2D)
		{
			var hashed = FileManager.Instance.ToHash(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.HALL_SLOT], false);
			var directory = string.Concat(APP_DEFINE.FILE.TEMP_PATH, hashed);
			var fileName = string.Format(APP_DEFINE.FILE.FORMAT_HALL_SLOT_NAME, slotNumber);
			// Encodes to PNG before encrypting, mirroring the decrypt-then-LoadImage order in
			// LoadTextureCoroutine.
			var bytes = texture2D.EncodeToPNG();
			// スロット画像の暗号化処理だからRijindaelで固定
			var encryptedBytes = UtilSecurity.EncryptionBytes(bytes, APP_CONFIG.SECURITY.RIJINDAEL_MANAGED);
			var saved = false;
			// Yields once per frame until the write callback sets saved.
			FileManager.Instance.WriteToFile(directory, fileName, encryptedBytes, false, true, () => saved = true);
			while (saved == false)
			{
				yield return null;
			}
			if (cancellationToken.IsCancellationRequested == false)
			{
				observer.OnNext(Unit.Default);
				observer.OnCompleted();
			}
		}
	}
}
