using UnityEngine;
using UnityEngine.UI;

namespace Rabbit.Hall.Common
{
}
