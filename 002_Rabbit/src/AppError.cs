/*
 * Immutable error description: a code, title and message for the user plus a Behavior value that
 * selects how the app reacts; the constructor sets all four once.
 */
using UnityEngine;

public class AppError {
  public enum Type:int {
    RebootModal     = 0,
    Reboot          = 1,
    ResumeModal     = 2,
    Resume          = 3,
    AppDataKvs      = 4,
    Storage         = 5,
    DB              = 6,
  };

  public AppError(string code, string title, string message, AppError.Type behavior) {
    this.Code     = code;
    this.Title    = title;
    this.Message  = message;
    this.Behavior = behavior;
  }

  public string     Code     { get; private set; }
  public string     Title    { get; private set; }
  public string     Message  { get; private set; }
  public AppError.Type Behavior { get; private set; }

}
