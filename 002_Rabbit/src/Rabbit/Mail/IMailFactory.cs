
namespace Rabbit.Mail
{
    /// <summary>
    /// メールコンテンツのファクトリーのインターフェース
    /// </summary>
    public interface IMailFactory {

        /// <summary>
        /// メールコンテンツのUseCase生成
        /// </summary>
        /// <returns>ユースケースのインスタンス</returns>
        MailContentUseCase Create(MailData mailData, MailGuardUseCase mailGuardUseCase, TAB_TYPE tabType, AppData mstMailData);
    }
}
