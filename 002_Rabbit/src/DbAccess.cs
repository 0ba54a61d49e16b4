/*
 * Fetches a SQLite database file, writes it to local storage and reopens the matching master or
 * resource database so cached data packs are rebuilt. The cache flags force a fresh fetch each
 * time. With no quit handler given, quitting reboots the app.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

		public class DbAccess : ResourceAccess {

			private System.Action successAction;

			public AppSqlite appSqlite { get; private set; }

			public DbAccess(
				AppSqlite appSqlite, 
				System.Action successAction, 
				System.Action<Access> quitAction = null) {

				this.appSqlite = appSqlite;
				this.successAction = successAction;
				this.SetPath(APP_DEFINE.FILE.RESOURCE_TYPE.DB, appSqlite.Name, true);
				this.AccessQuitAction = quitAction;

				// Forces every access to discard any cached copy and fetch again.
				this.isDeleteCache = true;
				this.isCache = false;

				this.appSqlite.Reset();

				//Quit時はRebootにしておく
				if(this.AccessQuitAction == null) this.AccessQuitAction = (access) => {
					AppMgrs.app.Reboot();
				};
			}

			#region override

			protected override void OnSuccess() {

				if (this.successAction != null) {
					this.successAction();
				}
			}

			/// <summary>
			/// Any downloaded bytes are accepted as a valid database.
			/// </summary>
			protected override bool IsValid(byte[] bytes) {
				return true;
			}

			/// <summary>
			/// Waits for the file write callback before touching the database, then yields short
			/// waits around the reset and reopen before continuing with the base flow.
			/// </summary>
			protected override IEnumerator RecieveEndCoroutine() {

				var writing = true;
				FileManager.Instance.WriteToFile(this.localPath, this.FileName, this.Result, false, true, () => {
					writing = false;
				});

				while (writing) {
					yield return null;
				} 

				yield return AppMgrs.scene.StartCoroutine(UtilComponent.WaitForFPS(0, 5));

				//キャッシュ上のMasterSqliteをリセットして、再ロードする
				if (this.appSqlite is MasterSqlite) {
					MasterDataPack.Reset();
					MasterSqlite.Instance.Open(true);
				} else 
					if (this.appSqlite is ResourceSqlite) {
					ResourceDataPack.Reset();
					ResourceSqlite.Instance.Open(true);
				}

				yield return AppMgrs.scene.StartCoroutine(UtilComponent.WaitForFPS(0, 5));
				yield return AppMgrs.scene.StartCoroutine(base.RecieveEndCoroutine());
			}

			#endregion
		}
