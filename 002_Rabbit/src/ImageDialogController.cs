/*
 * Shows one image; SetData takes the image path as its first argument and starts loading it
 * straight away.
 */
using UnityEngine;

public class ImageDialogController : BaseDialogController
{
	public GameImageView imageView;
	
	public override string Path
	{
		get { return "Prefabs/Dialog/ImageDialog"; }
	}
	
	public override DialogController SetData(params object[] args)
	{
		string path = this.GetArgs<string>(0, args);
		imageView.LoadImageName(path);
		return this;
	}
}
