/*
 * Holds one step of a growth-board story scene taken from an AppData row. The step has its scene
 * and order number, a command with its parameter, and the speaker, face, message, colour, balloon,
 * position, wait state, image and voice to show. The constructor copies every column once into
 * properties that only it can set, so later reads never go back to the row.
 */
using UnityEngine;

public class MstGrowthBoardStorySceneData
{
	public MstGrowthBoardStorySceneData(AppData appData)
	{
		// Each column is cast straight to its stored type, so the row is expected to carry all
		// fifteen keys with those types.
		this.id = (int)appData["id"];
		this.scene_id = (int)appData["scene_id"];
		this.sequence_no = (int)appData["sequence_no"];
		this.command_name = (string)appData["command_name"];
		this.parameter = (string)appData["parameter"];
		this.chara_actor_name = (string)appData["chara_actor_name"];
		this.chara_actor_id = (int)appData["chara_actor_id"];
		this.face_type = (int)appData["face_type"];
		this.message = (string)appData["message"];
		this.text_color = (string)appData["text_color"];
		this.balloon_type = (int)appData["balloon_type"];
		this.position_type = (int)appData["position_type"];
		this.input_wait_state = (int)appData["input_wait_state"];
		this.image_name = (string)appData["image_name"];
		this.voice_name = (string)appData["voice_name"];
	}

	public int id { get; private set; }

	public int scene_id { get; private set; }

	public int sequence_no { get; private set; }

	public string command_name { get; private set; }

	public string parameter { get; private set; }

	public string chara_actor_name { get; private set; }

	public int chara_actor_id { get; private set; }

	public int face_type { get; private set; }

	public string message { get; private set; }

	public string text_color { get; private set; }

	public int balloon_type { get; private set; }

	public int position_type { get; private set; }

	public int input_wait_state { get; private set; }

	public string image_name { get; private set; }

	public string voice_name { get; private set; }
}
