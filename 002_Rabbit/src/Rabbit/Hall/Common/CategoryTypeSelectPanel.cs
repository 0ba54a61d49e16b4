using UnityEngine;

namespace Rabbit.Hall.Common
{
}
