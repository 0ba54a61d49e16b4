using UnityEngine;
using Rabbit.Model.Hall.Friend;

namespace Rabbit.Hall.Friend
{
}
