/*
 * Binds a CRI CPK archive once its bytes are available, signalling completion through a callback.
 * On the receive path, a failed bind turns the access into an Invalid error and skips the base
 * handling. On the read path, reading is flagged until the bind reports back.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

		public class CriCpkAccess : ResourceAccess {

			/// <summary>
			/// Only passed to Unbind; the bind call below always requests the TEMP type.
			/// </summary>
			private CriFileManager.BIND_TYPE bindType;

			public CriCpkAccess(string path, Action<ResourceAccess, byte[]> successAction, Action<Access> quitAction, CriFileManager.BIND_TYPE bindType = CriFileManager.BIND_TYPE.TEMP) {
				this.SetPath(APP_DEFINE.FILE.RESOURCE_TYPE.CRI_CPK, path, false);
				this.resourceSuccessAction = successAction;
				this.AccessQuitAction = quitAction;
				this.bindType = bindType;
			}

			#region override

			/// <summary>
			/// The flags are flipped by the bind callback, and the loop yields one frame at a time
			/// until it fires.
			/// </summary>
			protected override IEnumerator RecieveEndCoroutine() {
				var binding = true;
				var error = false;
				Action<bool> completeAction = (success) => {
					error = !success;
					binding = false;
				};

				this.Bind(completeAction);

				while (binding) {
					yield return null;
				}

				if (error) {
					this.SetError(Access.ResultStatus.Invalid, "cpk bind error");
					yield break;
				}

				yield return AppMgrs.scene.StartCoroutine(base.RecieveEndCoroutine());
			}

			/// <summary>
			/// base.Read starts right away; IsReading stays true until the asynchronous bind calls
			/// back, whether or not it succeeds.
			/// </summary>
			public override void Read() {
				this.IsReading = true;
				Action<bool> completeAction = (success) => {
					this.IsReading = false;
				};

				this.Bind(completeAction);
				base.Read();
			}

			private void Bind(Action<bool> completeAction) {

				// Strips the CPK resource directory from FileName so the bind manager receives a
				// name relative to that directory.
				var target = this.FileName.Replace(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.CRI_CPK], string.Empty);

				// （アセットバンドルの場合tempにコピーしているため残すaccess以外をremoveしている）local以外のものはremove
				if (!(this.IsLocal)) {
					AppMgrs.fileCri.Unbind(target, this.bindType);
				}

				AppMgrs.fileCri.BindCpk(target, () => {
					completeAction(true);
				}, () => {
					completeAction(false);
				}, CriFileManager.BIND_TYPE.TEMP);
			}

			#endregion
		}
