/*
 * Loads the info JSON, passing cache settings to the base constructor and then setting the path
 * again. A local-copy check treats the file as present depending on a constructor flag: for local
 * use any existing file counts, and otherwise its version must match the stored one.
 */
using UnityEngine;
using System;
	
		/// <summary>
		/// Info json. tmp:一時的にResourceAccessを継承する。 (本当はコンポーネント系含めResourceAccessに修正する必要がある。)
		/// </summary>
		public class InfoJsonAccess : ResourceAccess {

			private int infoVersion;
		    /// <summary>
		    /// Hides the inherited IsLocal member inside this class, so the checks below read the
		    /// constructor flag rather than the base state.
		    /// </summary>
		    private bool IsLocal;
			public int InfoVersion {
				get {
					return this.infoVersion;
				}
			}

            #region override

            public InfoJsonAccess(APP_DEFINE.FILE.RESOURCE_TYPE resourceType, 
                string path, int infoVersion,
                Action<ResourceAccess, byte[]> successAction, Action<Access> quitAction = null, 
                bool isLocal = false)
				: base(resourceType, path, successAction, quitAction, false, false) {  //tmp: dbとinfoは特殊でCache = false/またはdeleteCache = trueにしないといけない

				this.infoVersion = infoVersion;
                IsLocal = isLocal;

                // tmp パスを設定し直す
                this.SetPath(resourceType, path, false);
			}

            protected override bool IsValid(byte[] bytes) {
                return true;
            }

			/// <summary>
			/// Disabled caching or forced cache deletion always reports no local copy.
			/// </summary>
			public override bool ExistsInLocal() {

				if (!this.isCache || this.isDeleteCache) {
					this.SetLocal(false);
					return false;
				}

				// infoはユーザー用とローカルとで挙動を変えている
                bool exists = false;

				if (this.IsLocal) {
                    exists = FileManager.Instance.IsExistInfoJson();
                } else {
                    // For example, an infoVersion of 3 against a stored InfoVersion of 2 gives
                    // exists false. The access is then treated as non-local unless ReadFromCache
                    // succeeds.
                    if (FileManager.Instance.IsExistInfoJson() && 
                        this.infoVersion == Cache.kvsLocal.InfoVersion) {
                        exists = true;
                    }
                }

				if (this.ReadFromCache() || exists) {
                    this.SetLocal(true);
					return true;
				}

                this.SetLocal(false);

				return false;
			}
			#endregion

		}
