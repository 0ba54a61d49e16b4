/*
 * Loads an image resource and delivers it as a Texture2D. With caching on, decoded textures are
 * kept in a preload store. A stored entry counts as a cache hit, and its texture is reused instead
 * of decoding the result bytes.
 */
using UnityEngine;
using System;

		public class ImageAccess : ResourceAccess {

			private Action<ImageAccess, Texture2D> successAction;
            private bool cache;

			public ImageAccess(
				string path, 
				Action<ImageAccess, Texture2D> successAction, 
				Action<Access> quitAction, 
				bool cache = false,
                bool isFullPath = false) {

				this.SetPath(APP_DEFINE.FILE.RESOURCE_TYPE.IMAGE, path, isFullPath);
				this.AccessQuitAction = quitAction;
				this.successAction = successAction;
                this.cache = cache;
			}

			#region override

            /// <summary>
            /// With caching on, a preloaded texture satisfies the read; the empty byte array only
            /// marks success, since the texture itself is fetched in OnSuccess.
            /// </summary>
            protected override bool ReadFromCache() {
                if (cache) {
                    if (Cache.ContainsPreLoadTexture2D(this.FileName)) {
						this.SetResult(new byte[0]);
                        return true;
                    }
                } else {
                    return base.ReadFromCache();
                }

                return false;
            }

			/// <summary>
			/// Returns early when no callback exists, so nothing is decoded or stored in that case.
			/// </summary>
			protected override void OnSuccess ()
			{
				if (this.successAction == null) return ;

				Texture2D readTexture = null;
			
				if (cache) { 
					readTexture = Cache.GetPreLoadTexture2D(this.FileName);
				}


	            // Reached when caching is off or no texture was stored; the result bytes are
	            // decoded and, with caching on, saved for later accesses.
	            if (readTexture == null) {

					readTexture = UtilFile.ConversionTexture(this.Result);

	                if (cache) {
	                    Cache.AddPreLoadTexture2D(this.FileName, readTexture);
	                }
	            }

                this.successAction(this, readTexture);
			}

			#endregion
		}
