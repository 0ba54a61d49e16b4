/*
 * Wraps the loading of a CRI ACF resource. On both paths (a finished download and a read of an
 * existing copy), it re-initialises the atom runtime from the temp ACF path before handing off to
 * the base ResourceAccess flow.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

		public class CriAcfAccess : ResourceAccess {

			public CriAcfAccess(string path, Action<ResourceAccess, byte[]> successAction, Action<Access> quitAction) {
				this.SetPath(APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACF, path, false);
				this.resourceSuccessAction = successAction;
				this.AccessQuitAction = quitAction;
			}

			#region override

			protected override IEnumerator RecieveEndCoroutine() {
				this.Bind();
				yield return AppMgrs.scene.StartCoroutine(base.RecieveEndCoroutine());
			}

			public override void Read() {
				this.Bind();
				base.Read();
			}

			/// <summary>
			/// Runs before the base step in both overrides, so the atom runtime is bound before
			/// success handling runs. A non-local copy first drops the currently loaded ACF.
			/// </summary>
			private void Bind() {
				// （アセットバンドルの場合tempにコピーしているため残すaccess以外をremoveしている）local以外のものはremove
				if (!(this.IsLocal)) {
					AppMgrs.criAtom.RemoveAcfFile();
				}

				AppMgrs.criAtom.Initialize(APP_DEFINE.FILE.GetTempPathCriAcf());
			}

			#endregion
		}
