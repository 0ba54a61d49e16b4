using UnityEngine;

namespace Rabbit.Hall.Friend
{
}
